using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using Calvalin.Mbm.DataAccess;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.ModelObject;

namespace Calvalin.Mbm.ModelComponent.Mock
{
    /// <summary>
    /// Mock phone book. It loads the stored posts at init, while every change method leaves the
    /// data untouched and reports success.
    /// </summary>
    internal class PhoneBookMock : ModelComponentBase, IPhoneBook
    {
        #region private

        private CollectionViewSource m_data = null;
        private ObservableCollection<PhoneBookPostObject> m_thePhoneBook;
        private PhoneBookPostObject mSelectedPhoneBookPost;
        private PhoneBookSortOrder mSortOrder;
        private string mSearchName;
        private IPhoneBookXmlDataSource m_phoneBookOnDisk;

        #endregion

        #region properties


        public int PhoneBookLength
        {
            get
            {
                // Always 5, whatever the number of loaded posts.
                return 5;                
            }
        }

        /// <summary>
        /// Returns a complete collection of filtered entries. Filtering is done either by phonenumber/name or/and by a address book.
        /// </summary>
        /// <value>Collection of filtered post objects.</value>
        public ICollectionView FilteredPhoneBook
        {
            get
            {
                // Null until the main-thread part of InitializeComponent has run.
                if (m_data == null)
                    return null;
                else
                    return m_data.View;
            }
        }


        /// <summary>
        /// Holds the in memory copy of the phonebook all searches etc are done against this phonebook not the one stored in the data access class
        /// in this way the user first makes a desession if he really will save the data to the disk.
        /// The data in this object can be changed by sms sender object.
        /// </summary>
        /// <value>The collection of PhoneBookPosts.</value>
        public ObservableCollection<PhoneBookPostObject> ThePhoneBook
        {
            get
            {
                return m_thePhoneBook;
            }
            set
            {
                m_thePhoneBook = value;
                FirePropertyChanged("FilteredPhoneBook");
            }
        }

        /// <summary>
        /// Gets or sets the selected phonebook post (the phonebook element that has the focus in the user interface)
        /// </summary>
        /// <value>Contains the current selected PhoneBookPostObject.</value>
        public PhoneBookPostObject SelectedPhoneBookPost
        {
            get { return mSelectedPhoneBookPost; }
            set
            {
                mSelectedPhoneBookPost = value;
                FirePropertyChanged("SelectedPhoneBookPost");
            }
        }

        /// <summary>
        /// Gets or sets the sort order of the phonebook.
        /// </summary>
        /// <value>Sort order alphabetical or reverse alphabetical.</value>
        public PhoneBookSortOrder SortOrder
        {
            get { return mSortOrder; }
            set
            {
                mSortOrder = value;
                FirePropertyChanged("SortOrder");
            }
        }

        /// <summary>
        /// Gets or sets a part of the name of a receiver to search for in the phonebook.
        /// </summary>
        /// <value>The name of a receiver that is written in the mesage "to" receiver field.</value>
        public string SearchName
        {
            get { return mSearchName; }
            set
            {
                mSearchName = value;
                FirePropertyChanged("SearchName");
            }
        }

        #endregion

        #region functions
        /// <summary>
        /// Adds a number to selected contact in phonebook, if not allready stated on contact.
        /// </summary>
        /// <param name="p_phoneNumber">string - the phonenumber to add to a contact, as a phonenumber type of each values is NOT definete (home, work, mobile)</param>
        public void AddNumberToPhoneBook(string p_phoneNumber)
        {


        }

        /// <summary>
        /// Deletes the adress book contact in the lists. The function is used when canceling when importing a phone book with many non mobile numbers.
        /// </summary>
        /// <param name="contacts">The contacts.</param>
        public void DeleteContactFromList(System.Collections.IList contacts)
        {
                       
        }

        /// <summary>
        /// Deletes post from phone book, on hard disk also.
        /// </summary>
        /// <param name="post">PhoneBookPostObject - post to delete</param>
        /// <returns>true if post is deleted</returns>
        public bool DeletePostFromPhoneBook(PhoneBookPostObject post)
        {
            

            // Always reports success, and the post stays in memory and on disk.
            return true;
        }        

        /// <summary>
        /// Deletes post from phone book, on hard disk also.
        /// </summary>
        /// <param name="ids">int[] - IDs of posts to delete</param>
        /// <returns>true if post is deleted</returns>
        public bool DeletePostFromPhoneBook(int[] ids)
        {
            

            // Always reports success for any set of IDs, including an empty one.
            return true;
        }

        /// <summary>
        /// Imports a vCard 3.0 (*.vcf) file and adding contact or contacts to the existing phonebook.
        /// </summary>
        /// <param name="filePath">The path to the vCard 3.0 file.</param>
        /// <returns>true if no error during import.</returns>
        public bool ImportPhoneBook(string filePath)
        {
           

            // Always reports success, and the file is not read.
            return true;
        }

        /// <summary>
        /// Saves a post to phone book.
        /// </summary>
        /// <param name="post">The post to save.</param>
        /// <returns>true if save was ok.</returns>
        public bool SavePostToPhoneBook(PhoneBookPostObject post)
        {
            

            // Always reports success, and nothing is stored.
            return true;
        }
        #endregion

        #region constructor
        public PhoneBookMock()
            
        {
            // The disk read happens during construction, through InitializeComponent.
            InitializeComponent();
        }

        #endregion

        #region ModelComponentBase Impl
        protected override bool mCanExecute
        {
            get { return true; }
        }

        protected override void HandleCommandExecute(string message)
        {


        }
        #endregion

        #region IModelComponent Impl
        /// <summary>
        /// Posts are read on the calling thread. The CollectionViewSource is built on the main
        /// thread because it is a WPF dispatcher object. ThePhoneBook exists but stays empty until
        /// that delegate runs. The view is always sorted by Name ascending, regardless of
        /// SortOrder.
        /// </summary>
        public override void InitializeComponent()
        {
            //get the Phonebook External storage pointer
            m_phoneBookOnDisk = DataSourceFactory.PhoneBookXmlData;

            //Get the phone book from disk 
            List<PhoneBookPostObject> l_phoneBookOnDisk = m_phoneBookOnDisk.GetPosts();

            m_thePhoneBook = new ObservableCollection<PhoneBookPostObject>();

            Calvalin.Mbm.MbmFramework.Thread.ExecuteOnMainThread(delegate
                {
                    m_data = new CollectionViewSource();
                    m_data.Source = m_thePhoneBook;
                    //And then copy the on-disk data into our working copy.
                    if (l_phoneBookOnDisk != null)
                    {
                        foreach (var l_post in l_phoneBookOnDisk)
                        {
                            m_thePhoneBook.Add(l_post);
                        }
                    }
                    SortDescription sd;
                    sd = new SortDescription("Name", ListSortDirection.Ascending);
                    m_data.SortDescriptions.Add(sd);

                    FirePropertyChanged("FilteredPhoneBook");
                });
        }

        public override void Dispose()
        {

        }
        /// <summary>
        /// The number is ignored. Every call returns a fresh, empty post.
        /// </summary>
        public PhoneBookPostObject GetPost(string nbr)
        {
            return ModelObjectFactory.Create<PhoneBookPostObject>();
        }
        #endregion
    }
}
