using System.Collections;
using System.Collections.ObjectModel;
using System.Windows.Data;

namespace Calvalin.Mbm.ModelObject
{
    /// <summary>
    /// To get the ListCollectionView having a flat list when ShowsGroups
    /// property is true. Looks like a bug.
    /// </summary>
    public class SearchResultFlatCollection : ListCollectionView
    {
        /// <summary>
        /// Presents a grouped view as one flat list in which each top-level group header is
        /// followed by its items.
        /// </summary>
        public SearchResultFlatCollection(IList list)
            : base(list)
        {
        }

        /// <summary>
        /// With groups A (2 items) and B (3 items), index 0 is A, indexes 1 and 2 are A's items,
        /// index 3 is B, and indexes 4 to 6 are B's items. Index 5 has passed two headers, so it
        /// maps to base item 3.
        /// </summary>
        public override object GetItemAt(int index)
        {
            int groupCount = 0;
            ReadOnlyObservableCollection<object> bg = this.BaseGroups;
            int totalCount;
            int i, myCount;
            CollectionViewGroup g;

            // Without grouping, no headers are counted and the index goes straight to the base
            // view.
            if (bg != null)
            {
                totalCount = 0;

                for (i = 0; i < bg.Count; i++)
                {
                    g = bg[i] as CollectionViewGroup;

                    if (g != null)
                    {
                        // if hit, return the group
                        if (index == totalCount) return g;

                        // increment group count so as to deduct later
                        groupCount++;

                        // count added by group
                        myCount = g.ItemCount;

                        // add the count
                        totalCount += (myCount + 1);

                        // if past point of interest, break from loop
                        if (index < totalCount) break;
                    }
                }
            }

            // minues group from index
            object o = base.GetItemAt(index - groupCount);
            return o;
        }

        /// <summary>
        /// Adds one slot per top-level group header to the item count. Nested groups are not
        /// counted.
        /// </summary>
        public override int Count
        {
            get
            {
                int retVal = base.Count;
                if (this.BaseGroups != null)
                {
                    retVal += this.BaseGroups.Count;
                }
                return retVal;
            }
        }

        /// <summary>
        /// Returns null so bound controls treat the view as ungrouped. BaseGroups still exposes the
        /// real groups to this class.
        /// </summary>
        public override ReadOnlyObservableCollection<object> Groups
        {
            get { return null; }
        }

        private ReadOnlyObservableCollection<object> BaseGroups
        {
            get { return base.Groups; }
        }
    }
}
