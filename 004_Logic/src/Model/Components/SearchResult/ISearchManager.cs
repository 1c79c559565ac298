/*
 * Declares search across messages, contacts and groups, each switched on by its own flag. Results
 * come back as an ICollectionView, and HasResult is read-only.
 */
using System.ComponentModel;
using System.Collections;
using Calvalin.Mbm.Framework;

namespace Calvalin.Mbm.ModelComponent
{
    public interface ISearchManager: IModelComponent
    {
        ICollectionView SearchResult { get; set; }
        bool HasResult { get; }
        string SearchString { get; set; }
        bool SearchMessages { get; set; }
        bool SearchContacts { get; set; }
        bool SearchGroups { get; set; }
        void DeleteSROFromList(IList items);
        void Refresh();
        void OpenSearchListItem(object item);
    }
}
