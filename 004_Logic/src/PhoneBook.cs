/*
 * Keeps the application's contact list in step with an XML store on disk and with the phonebook on
 * the modem's SIM card. A single shared instance loads the disk posts into an observable
 * collection wrapped in a name-sorted view. It then synchronises with the SIM when the module is
 * already past Online or goes from locked to unlocked; each sync rebuilds SimIndexUsed, the map of
 * occupied SIM slots, and offers to copy unknown SIM entries in. Saving and deleting a contact
 * write to disk and SIM, keep SimIndexUsed and the free-slot counter in step, and relink SMS
 * receivers whose numbers match. On the SIM each number of a contact is its own entry named
 * Name/Letter, the same layout CSV import and export use, and number lookup matches on the last
 * configured digits, narrowing several candidates by comparing ever longer suffixes.
 */
using Calvalin.Mbm.Modem;
using Calvalin.Mbm.Debug;
using Calvalin.Mbm.DataAccess;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Framework;
using Calvalin.Mbm.ModelObject;
using Calvalin.Mbm.Presentation;
using Calvalin.Mbm.Threading;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Data;
using System.Windows.Threading;
using System.IO;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using Calvalin.MBM;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.Customization;

namespace Calvalin.Mbm.ModelComponent
{
    /// <summary>
    /// Class that with help of the Phonebookcomponent and stores all phonebook related events
    /// that occur in the application.
    /// </summary>
    class PhoneBook : ModelComponentBase, IPhoneBook
    {

        #region Member variables

        /// <summary>
        /// Count of SIM slots believed free. syncPhoneBook sets it from the modem's storage status,
        /// AvailablePositionsOnSim subtracts the slots a save is about to need, and
        /// UpdateFreePositionsOnSim adds one for each SIM entry deleted, so between syncs it is a
        /// local estimate kept by this class.
        /// </summary>
        private int freePositionsOnSim = 0;
        /// <summary>
        /// Holds the last slot GetFreeSimIndex handed out; it starts at 1, the lowest slot that
        /// method ever returns.
        /// </summary>
        private int m_lastFreeIndex = 1;
        /// <summary>
        /// In-memory contacts, created once in InitializeComponent and wrapped by the view in
        /// m_data, so a bound grid sees every Add and Remove; the batch delete and the SIM copy
        /// marshal their changes to the main thread for this reason.
        /// </summary>
        private ObservableCollection<PhoneBookPostObject> m_thePhoneBook;
        /// <summary>
        /// Read by sortSmsList to choose between name ascending, name descending or unchanged
        /// order.
        /// </summary>
        private PhoneBookSortOrder m_sortOrder;
        /// <summary>
        /// XML store taken from DataSourceFactory.PhoneBookXmlData in InitializeComponent; the
        /// InsertPostDisk, UpdatePostDisk and DeletePostDisk wrappers go through it, so they need
        /// InitializeComponent to have run first.
        /// </summary>
        private IPhoneBookXmlDataSource m_phoneBookOnDisk;
        /// <summary>
        /// Created on the main thread inside InitializeComponent; until then FilteredPhoneBook
        /// returns null and AddNewPost has no view to move the current item in.
        /// </summary>
        private CollectionViewSource m_data;
        /// <summary>
        /// Backing field for Instance, filled on first access.
        /// </summary>
        private static PhoneBook mInstance;
        private String m_searchName = "";

        /// <summary>
        /// Gets an instance of the device
        /// </summary>
        private IDeviceComponent Device { get { return ModelComponentFactory.GetInstance<IDeviceComponent>(); } }

        /// <summary>
        /// Gets an instance of the userstate
        /// </summary>
        private IMessagingUserState UserState { get { return ModelComponentFactory.GetInstance<IMessagingUserState>(); } }


        /// <summary>
        /// Gets an instance of the configuration
        /// </summary>
        private ISmsConfigComponent Configuration { get { return ModelComponentFactory.GetInstance<ISmsConfigComponent>(); } }

        /// <summary>
        /// Localised texts used for the dialog titles and bodies in this class, read from the
        /// presentation layer on each access.
        /// </summary>
        private SmsMessage Message { get { return MbmPresentation.MbmMessage.MessagingMessage; } }

        /// <summary>
        /// Gets an instance of the sendmessagecomponent
        /// </summary>
        private ISendMessageComponent SendMessage { get { return ModelComponentFactory.GetInstance<ISendMessageComponent>(); } }

        /// <summary>
        /// Gets an instance of the messagestorecomponent
        /// </summary>
        private IMessageStoreComponent SMSList { get { return ModelComponentFactory.GetInstance<IMessageStoreComponent>(); } }

        /// <summary>
        /// Contact groups are told about saved and deleted posts so group membership follows the
        /// phonebook.
        /// </summary>
        private IContactGroups Groups { get { return ModelComponentFactory.GetInstance<IContactGroups>(); } }

        private SMSCustomization Customization { get { return MbmPresentation.Customization.Messaging; } }

        /// <summary>
        /// Search results are refreshed after each deletion so removed contacts drop out of them.
        /// </summary>
        private ISearchManager Search { get { return ModelComponentFactory.GetInstance<ISearchManager>(); } }
        #endregion

        #region Public properties

        /// <summary>
        /// Get or set the sortation order of the phonebook
        /// </summary>
        public PhoneBookSortOrder SortOrder
        {
            get
            {
                return m_sortOrder;
            }
            set
            {
                // Listeners are notified only on a real change, so setting the same order twice
                // raises no event.
                if (value != m_sortOrder)
                {
                    m_sortOrder = value;
                    FirePropertyChanged("SortOrder");
                }
            }
        }

        /// <summary>
        /// Get or set the name of the phonebook post we are searching for
        /// </summary>
        public String SearchName
        {
            get
            {
                return m_searchName;
            }
            set
            {
                // The comparison is ordinal string equality, so a change of letter case alone
                // counts as new and raises the event.
                if (value != m_searchName)
                {
                    m_searchName = value;
                    FirePropertyChanged("SearchName");
                }
            }
        }

        /// <summary>
        /// Get the observable collection of phonebook
        /// </summary>
        public ObservableCollection<PhoneBookPostObject> ThePhoneBook
        {
            // Returns the same collection instance for the lifetime of the component; callers
            // change it in place, and assigning the property leaves it as it is.
            get
            {
                return m_thePhoneBook;
            }
            set
            {
            }
        }

        /// <summary>
        /// Get the itemsource for the grid
        /// </summary>
        public System.ComponentModel.ICollectionView FilteredPhoneBook
        {
            get
            {
                // Null until InitializeComponent has built the view source on the main thread; the
                // FilteredPhoneBook change raised there tells bindings to read the view again.
                if (m_data == null)
                {
                    return null;
                }

                return m_data.View;
            }
        }

        /// <summary>
        /// One flag per SIM slot, indexed by slot number. syncPhoneBook allocates spaceOnSIM + 1
        /// entries so slots 1 to spaceOnSIM map directly and entry 0 stays unused; the array is
        /// null until the first sync, and every writer in this class other than syncPhoneBook
        /// checks for null first.
        /// </summary>
        public bool[] SimIndexUsed
        {
            get;
            set;
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Singleton for this class
        /// </summary>
        public static PhoneBook Instance
        {
            get
            {
                // Created lazily on first access; the constructor is private, so outside this
                // class this is the way to obtain the component.
                if (mInstance == null)
                {
                    mInstance = new PhoneBook();
                }
                return mInstance;
            }
        }

        /// <summary>
        /// Private constructor
        /// </summary>
        private PhoneBook()
        {

        }

        /// <summary>
        /// Public initialize method to init the phonebookcomponent
        /// </summary>
        public override void InitializeComponent()
        {
            // Load data that is saved on disk
            m_phoneBookOnDisk = DataSourceFactory.PhoneBookXmlData;
            List<PhoneBookPostObject> diskPhoneBook = m_phoneBookOnDisk.GetPosts();
            m_thePhoneBook = new ObservableCollection<PhoneBookPostObject>();

            MbmFramework.Thread.ExecuteOnMainThread(() =>
            {
                m_data = new CollectionViewSource();

                m_data.Source = m_thePhoneBook;
                

                if (diskPhoneBook != null)
                {
                    foreach (PhoneBookPostObject p in diskPhoneBook)
                    {
                        m_thePhoneBook.Add(p);
                    }
                }

                // Sort by name by default
                SortDescription sort = new SortDescription();
                sort.PropertyName = "Name";
                m_data.SortDescriptions.Add(sort);

                FirePropertyChanged("FilteredPhoneBook");
                this.ImportDataFromWm5();
                
            });

            if (Device.ModuleState > ModuleState.Online)
            {
                System.Threading.Thread.Sleep(1000);
                SyncronizeComponent();
            }

            InitEvents();
        }

        /// <summary>
        /// Initiate event handlers
        /// </summary>
        private void InitEvents()
        {
            // InitializeComponent loads the disk posts, builds the name-sorted view on the main
            // thread, runs the one-time import, syncs after a one-second pause if the module state
            // is past Online in enum order, and only then subscribes here, so later unlocks
            // trigger further syncs.
            Device.ModuleStateUpdated += new ModuleStateUpdatedEventHandler(HandleDeviceModuleStateUpdated);
        }

        /// <summary>
        /// Method that is connected to the Device.ModuleStateUpdated event. Called when the state of the device is updated.
        /// </summary>
        /// <param name="sender">The object that sent the message. </param>
        /// <param name="e">Event argument. </param>
        private void HandleDeviceModuleStateUpdated(object sender, ModuleStateUpdatedEventArgs e)
        {
            // Only the locked-to-unlocked transition counts; other state changes leave the
            // phonebook alone. The sync runs on whichever thread raises the event and blocks it
            // while the SIM is read and any dialog is open.
            if (Device.IsModuleStateFromLockedToUnlocked(e.NewValue, e.OldValue))
            {
                this.SyncronizeComponent();
            }
        }

        /// <summary>
        /// Re-sync component.
        /// </summary>
        private void SyncronizeComponent()
        {
            // Shared entry point so the start-up path and the unlock handler both reach
            // syncPhoneBook the same way.
            syncPhoneBook();
        }

        /// <summary>
        /// Dispose the component
        /// </summary>
        public override void Dispose()
        {

        }

        /// <summary>
        /// Delete a post from disk
        /// </summary>
        /// <param name="post">The post that should be deleted</param>
        /// <returns>Returns a value on the state of the post after the operation</returns>
        public int DeletePostDisk(PhoneBookPostObject post)
        {
            // Passes the store's result straight back; both delete paths treat a value of 1 as a
            // successful disk delete and only then detach SMS receivers from the post.
            return m_phoneBookOnDisk.DeletePost(post);
        }

        /// <summary>
        /// Save a post to disk
        /// </summary>
        /// <param name="post">The post that should be saved</param>
        /// <returns>Returns the post that was saved</returns>
        public PhoneBookPostObject InsertPostDisk(PhoneBookPostObject post)
        {
            // Used by SavePostToPhoneBook for posts with a negative ID and by the SIM copy in
            // syncPhoneBook.
            return m_phoneBookOnDisk.InsertPost(post);
        }

        /// <summary>
        /// Update a post on disk
        /// </summary>
        /// <param name="post">The post that should be updated</param>
        /// <returns>Returns the post that was updated</returns>
        public PhoneBookPostObject UpdatePostDisk(PhoneBookPostObject post)
        {
            // Called whenever a post's SIM mark or slot numbers change, so the disk copy holds
            // IsSavedOnSim and the slot IDs when the phonebook is loaded again.
            return m_phoneBookOnDisk.UpdatePost(post);
        }
        /// <summary>
        /// Method for filtering the grid
        /// </summary>
        public void FilterPhoneBook()
        {

        }

        /// <summary>
        /// Add a new post to the dataset
        /// </summary>
        /// <returns>The post added</returns>
        public PhoneBookPostObject AddNewPost()
        {
            PhoneBookPostObject newPost = ModelObjectFactory.Create<PhoneBookPostObject>();
            // The post enters edit mode before it joins the collection; DeletePost and
            // SavePostToPhoneBook end that edit.
            newPost.IsEditing = true;
            newPost.BeginEdit();
            m_thePhoneBook.Add(newPost);
            // Making it the current item of the view lets a bound grid select the blank row;
            // m_data must already exist, so InitializeComponent has to have run.
            m_data.View.MoveCurrentTo(newPost);

            return newPost;
        }

        /// <summary>
        /// Get the length of the phonebook
        /// </summary>
        public int PhoneBookLength
        {
            get
            {
                // Counts every post in memory, including a blank one added by AddNewPost and not
                // yet saved.
                return m_thePhoneBook.Count;
            }
        }

        /// <summary>
        /// Delete a post from the dataset only
        /// </summary>
        /// <param name="post">The post that should be deleted</param>
        public bool DeletePost(PhoneBookPostObject post)
        {
            // Ending the edit first commits pending changes before the post leaves the collection.
            // Only memory is touched here; disk and SIM are handled by the callers.
            post.EndEdit();
            // Remove returns false when the post is not in the collection, and that false is what
            // the caller receives.
            bool removed = m_thePhoneBook.Remove(post);

            return removed;
        }

        /// <summary>
        /// Method for importing a phonebook from the disk
        /// </summary>
        /// <param name="filePath">The XML or CSV file that should be imported</param>
        /// <returns>The state of the import, has the import succeed or not</returns>
        public bool ImportPhoneBook(String filePath)
        {
            // A missing file, including the empty name a cancelled open dialog leaves, ends the
            // import with false before anything is read.
            if (!File.Exists(filePath)) return false;
            List<PhoneBookPostObject> posts = new List<PhoneBookPostObject>();
            // Files the XML store accepts are handed to it whole; anything else is parsed as CSV,
            // one contact number per line.
            if (DataSourceFactory.PhoneBookXmlData.IsXMLValid(filePath))
            {
                posts = DataSourceFactory.PhoneBookXmlData.ImportPhoneBook(filePath);
                // A null result from the XML import stops here without touching disk or memory.
                if (posts == null) return false;
            }
            else
            {
                FileStream csv = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                StreamReader csvReader = new StreamReader(csv);
                string[] tmpRead = null;
                string readLine = null;
                while (!csvReader.EndOfStream)
                {
                    readLine = csvReader.ReadLine();
                    if (readLine.Contains('\"') || readLine.Contains("'")) //Excel save csv file in UTF-8, include comma in "" , and put the whole "" into another "".
                    {
                        // The quoted separator sequences are swapped for a marker so the Split on
                        // commas does not cut there; afterwards the marker in the first field is
                        // turned back into a comma. Any remaining quote characters stay in the
                        // fields.
                        readLine = readLine.Replace("\",\"", "#1827#").Replace("','", "#1827#");
                        tmpRead = readLine.Split(',');
                        tmpRead[0] = tmpRead[0].Replace("#1827#", ",");
                    }
                    else // if start with a number or no special character " or ' exists.
                    {
                        tmpRead = readLine.Split(',');
                    }

                    // Lines that do not yield exactly two fields, such as blank lines or lines
                    // with an extra comma, are skipped without notice.
                    if (tmpRead != null && tmpRead.Length == 2)
                    {
                        // A name of the form Name/Letter is one number of a multi-number contact,
                        // the layout ExportPhoneBookCsv writes; a name without exactly one slash
                        // is taken as a single-number legacy entry.
                        string[] nameField = tmpRead[0].Split('/');
                        // Spaces inside the number are removed, so 070 12 34 becomes 0701234.
                        string number = tmpRead[1].Replace(" ", "");
                        if (nameField.Length == 2)
                        {
                            IEnumerable<PhoneBookPostObject> tmpIn;
                            // Merging only looks at posts already built from this file, not at the
                            // existing phonebook, and legacy posts are never merged into, so
                            // importing the same file twice adds its contacts twice.
                            tmpIn = posts.Where(p => p.Name.Equals(nameField[0]) && (p.LegacyNumberFormat.Equals(false)));

                            PhoneBookPostObject newPost;
                            if (tmpIn.Count() == 0)
                            {
                                newPost = ModelObjectFactory.Create<PhoneBookPostObject>();
                                newPost.Name = nameField[0];
                                posts.Add(newPost);
                            }
                            else
                            {
                                newPost = tmpIn.First();
                            }

                            // Example: the lines Ann/M,070 123 and Ann/W,08 456 give one post
                            // named Ann with MobileNumber 070123 and WorkNumber 08456. A letter
                            // other than M, H, W or O sets no number, but a post newly created for
                            // that name is still added.
                            switch (nameField[1])
                            {
                                case "M":
                                    newPost.MobileNumber = number;
                                    break;
                                case "H":
                                    newPost.HomeNumber = number;
                                    break;
                                case "W":
                                    newPost.WorkNumber = number;
                                    break;
                                case "O":
                                    newPost.OtherNumber = number;
                                    break;
                            }
                        }
                        else
                        {
                            PhoneBookPostObject newPost;
                            newPost = ModelObjectFactory.Create<PhoneBookPostObject>();
                            newPost.Name = tmpRead[0];
                            newPost.MobileNumber = number;
                            // Without a type suffix the whole first field is the name and the
                            // number becomes MobileNumber; LegacyNumberFormat keeps the post out
                            // of Name/Letter merging and makes SavePostToPhoneBook write its SIM
                            // name without a suffix.
                            newPost.LegacyNumberFormat = true;
                            posts.Add(newPost);
                        }
                    }
                }
                csvReader.Close();
                csv.Close();
            }

            // Every parsed post, from either format, is written to the XML store and then appended
            // to the in-memory list that feeds the bound view.
            foreach (PhoneBookPostObject post in posts)
            {
                DataSourceFactory.PhoneBookXmlData.InsertPost(post);
                ThePhoneBook.Add(post);
            }

            // True means the file was read, not that any line produced a post; an empty CSV file
            // still returns true.
            return true;
        }

        /// <summary>
        /// Method for exporting the posts of the phonebook to the disk
        /// </summary>
        /// <param name="filePath">The file path on the disk where the file will be exported</param>
        /// <returns>The state of the export operation</returns>
        public bool ExportPhoneBook(String filePath)
        {
            // The format depends on whether the path contains .csv anywhere, compared
            // case-sensitively; a path ending in .CSV goes to the XML exporter.
            if (filePath.Contains(".csv"))
            {
                return ExportPhoneBookCsv(ThePhoneBook, filePath);
            }
            else
            {
                return DataSourceFactory.PhoneBookXmlData.ExportPhoneBook(ThePhoneBook, filePath);
            }

        }

        /// <summary>
        /// Writes one line per non-empty number in the order work, home, mobile, other, as
        /// Name/W,number and so on, which is the layout ImportPhoneBook reads back. FileMode.Create
        /// replaces an existing file of the same name.
        /// </summary>
        public bool ExportPhoneBookCsv(ObservableCollection<PhoneBookPostObject> posts, String filePath)
        {
            FileStream csv = new FileStream(filePath, System.IO.FileMode.Create);
            StreamWriter csvReader = new StreamWriter(csv);
            string post;
            try
            {
                foreach (PhoneBookPostObject p in posts)
                {
                    post = "";

                    // Each number is read through Length, so the four number fields must be
                    // non-null; an empty one simply produces no line. Example: Ann with mobile
                    // 0701 and work 0802 gives Ann/W,0802 and then Ann/M,0701.
                    if (p.WorkNumber.Length > 0)
                    {
                        post = p.Name + "/W" + "," + p.WorkNumber;
                        csvReader.WriteLine(post);
                    }
                    if (p.HomeNumber.Length > 0)
                    {
                        post = p.Name + "/H" + "," + p.HomeNumber;
                        csvReader.WriteLine(post);
                    }
                    if (p.MobileNumber.Length > 0)
                    {
                        post = p.Name + "/M" + "," + p.MobileNumber;
                        csvReader.WriteLine(post);
                    }
                    if (p.OtherNumber.Length > 0)
                    {
                        post = p.Name + "/O" + "," + p.OtherNumber;
                        csvReader.WriteLine(post);
                    }
                }
            }
            catch (Exception ex)
            {
                // A write failure is logged with the path and reported as false; the finally block
                // still closes the writer and the file.
                MbmFramework.Debug.LogException(ex, "Could not save file: {0}", filePath);
                return false;
            }
            finally
            {
                csvReader.Close();
                csv.Close();
            }
            return true;
        }


        /// <summary>
        /// Method for get a post from id
        /// </summary>
        /// <param name="id">The id of the entry</param>
        /// <returns>The post with the id </returns>
        public PhoneBookPostObject GetPostFromId(int id)
        {
            // Linear search by disk ID; returns the first post with that ID, or null when none has
            // it.
            foreach (PhoneBookPostObject post in ThePhoneBook)
            {
                if (id == post.ID)
                {
                    return post;
                }
            }

            return null;
        }

        #region IPhoneBook Members

        /// <summary>
        /// Alphabetic sorts by Name ascending, Reverse by Name descending, and any other SortOrder
        /// keeps the input order. The LINQ ordering is deferred, so the sort runs when the result
        /// is enumerated.
        /// </summary>
        private IEnumerable<PhoneBookPostObject> sortSmsList(IEnumerable<PhoneBookPostObject> res)
        {
            switch (this.SortOrder)
            {
                case PhoneBookSortOrder.Alphabetic:
                    return res.OrderBy(p => p.Name);
                case PhoneBookSortOrder.Reverse:
                    return res.OrderByDescending(p => p.Name);
                default:
                    return res;
            }
        }

        /// <summary>
        /// A SIM slot may belong to any of a post's four numbers, so all four slot IDs are
        /// compared; the first post in list order that holds the slot is returned, or null.
        /// </summary>
        internal PhoneBookPostObject GetPostFromSimId(int id)
        {
            foreach (PhoneBookPostObject post in this.ThePhoneBook)
            {
                if (id == post.MobileNumberSimID ||
                   id == post.WorkNumberSimID ||
                   id == post.HomeNumberSimID ||
                   id == post.OtherNumberSimId)
                {
                    return post;
                }
            }

            return null;
        }

        /// <summary>
        /// Requires the exact name and any of the four numbers equal to number; returns the first
        /// such post in list order, or null.
        /// </summary>
        public PhoneBookPostObject GetSimContact(string name, string number)
        {
            PhoneBookPostObject foundPost = null;
            var query = from post in this.ThePhoneBook
                        where post.Name == name
                        && (post.MobileNumber == number ||
                            post.HomeNumber == number ||
                            post.WorkNumber == number ||
                            post.OtherNumber == number)
                        select post;

            if (query.Count() > 0)
            {
                foundPost = query.First();
            }
            return foundPost;
        }
        /// <summary>
        /// Prefix match on the name, because SavePostToPhoneBook writes at most 16 characters of a
        /// name to the SIM. For a SIM name Ann, a contact named Annabel with the same number
        /// matches; the first match in list order is returned.
        /// </summary>
        public PhoneBookPostObject GetCutOffSimContact(string name, string number) //Match phonebook contact with SIM contact in the case of the SIM contains cut-off name
        {
            PhoneBookPostObject foundPost = null;
            var query = from post in this.ThePhoneBook
                        where post.Name.StartsWith(name)
                        && (post.MobileNumber == number ||
                            post.HomeNumber == number ||
                            post.WorkNumber == number ||
                            post.OtherNumber == number)
                        select post;

            if (query.Count() > 0)
            {
                foundPost = query.First();
            }
            return foundPost;
        }
        /// <summary>
        /// Collects every post with a number that matches nbr under the suffix rule of
        /// IsNbrsMatching, keyed by the stored number text, so when two posts hold the same number
        /// string only the first one seen is kept. Any candidates go to BestMatch; none gives null.
        /// </summary>
        public PhoneBookPostObject GetPost(string nbr)
        {

            Dictionary<string, PhoneBookPostObject> possibleMatches = new Dictionary<string, PhoneBookPostObject>();

            foreach (PhoneBookPostObject post in this.ThePhoneBook)
            {
                if ((IsNbrsMatching(nbr, post.MobileNumber)) && (!possibleMatches.ContainsKey(post.MobileNumber)))
                {
                    possibleMatches.Add(post.MobileNumber, post);
                }
                if ((IsNbrsMatching(nbr, post.WorkNumber)) && (!possibleMatches.ContainsKey(post.WorkNumber)))
                {
                    possibleMatches.Add(post.WorkNumber, post);
                }
                if ((IsNbrsMatching(nbr, post.HomeNumber)) && (!possibleMatches.ContainsKey(post.HomeNumber)))
                {
                    possibleMatches.Add(post.HomeNumber, post);
                }
                if ((IsNbrsMatching(nbr, post.OtherNumber)) && (!possibleMatches.ContainsKey(post.OtherNumber)))
                {
                    possibleMatches.Add(post.OtherNumber, post);
                }
            }
            if (possibleMatches.Count > 0) return PhoneBook.BestMatch(nbr, possibleMatches);
            //possibleMatches is empty and no direct match found.
            else return null;
        }

        /// <summary>
        /// The digit count is read from the registry on first use and cached in
        /// cashedNbrOfDigitsForContactMatch, where Int32.MinValue means not loaded yet.
        /// </summary>
        internal static bool IsNbrsMatching(string nbr1, string nbr2)
        {
            if (cashedNbrOfDigitsForContactMatch == Int32.MinValue)
            {
                cashedNbrOfDigitsForContactMatch = MbmFramework.Registry.NbrOfDigitsForContactMatch;
            }
            //Match If nbr1 = nbr2 or nbr1 last N digits = Nbr2 last N digits	
            {
                // Null or empty numbers never match, not even each other.
                if ((nbr1 == null) || (nbr2 == null) || (nbr1 == "") || (nbr2 == "")) return false;
                if (nbr1.Equals(nbr2)) return true;
                int nbr1Length = nbr1.Length;
                int nbr2Length = nbr2.Length;
                // Numbers shorter than the digit count can only match by being exactly equal,
                // which was tested above.
                if ((nbr1Length < cashedNbrOfDigitsForContactMatch) || (nbr2Length < cashedNbrOfDigitsForContactMatch))
                {
                    return false;
                }
                // Example with a digit count of 7: 0701234567 and +46701234567 both end in
                // 1234567, so they match, while 0701234567 and 0731234568 do not.
                string tmpstr1 = nbr1.Substring(nbr1Length - cashedNbrOfDigitsForContactMatch, cashedNbrOfDigitsForContactMatch);
                string tmpstr2 = nbr2.Substring(nbr2Length - cashedNbrOfDigitsForContactMatch, cashedNbrOfDigitsForContactMatch);
                return tmpstr1.Equals(tmpstr2);
            }
        }

        /// <summary>
        /// Drops one international or trunk prefix: 0046701 becomes 46701, 0701 becomes 701 and
        /// +46701 becomes 46701. 00 is tested before the single 0, and only the first matching rule
        /// applies.
        /// </summary>
        internal static string StripNbr(string nbr)
        {
            if (nbr.StartsWith("00"))
            {
                nbr = nbr.Substring(2); // remove "00"
            }
            else if (nbr.StartsWith("0") || nbr.StartsWith("+"))
            {
                nbr = nbr.Substring(1); // remove "0" or "+"		
            }
            return nbr;
        }

        /// <summary>
        /// Shared by IsNbrsMatching and BestMatch; BestMatch reads it without loading it, so it
        /// relies on IsNbrsMatching having run first, which GetPost does.
        /// </summary>
        private static int cashedNbrOfDigitsForContactMatch = Int32.MinValue;

        /// <summary>
        /// Narrows the candidates by comparing longer and longer suffixes of the stripped numbers,
        /// one more digit each round, starting at the configured digit count, until at most one
        /// candidate is left.
        /// </summary>
        internal static PhoneBookPostObject BestMatch(string nbr1, Dictionary<string, PhoneBookPostObject> possibleMatches)
        {
            bool isTheSame = false;
            // Set one below the digit count because the loop increments before comparing, so the
            // first round compares exactly the configured number of digits.
            int digitsToCheck = cashedNbrOfDigitsForContactMatch - 1; //Compensating for increase in first loop
            string nbr2 = string.Empty;
            List<string> keysToRemove = new List<string>();
            // Rounds continue while two or more candidates remain; if every candidate differs in
            // the same round, all are removed and the method ends with null.
            while (possibleMatches.Count >= 2)
            {
                digitsToCheck++;
                foreach (KeyValuePair<string, PhoneBookPostObject> match in possibleMatches)
                {
                    nbr1 = StripNbr(nbr1);
                    // Keys lose a leading 00, 0 or + before comparing, so the international and
                    // national forms of a number compare digit for digit.
                    nbr2 = StripNbr(match.Key);
                    //The SMS:es in the SMS list that doesn't have a PhoneBookPost
                    //is filled with new PhoneBook posts by the Contact nbr.
                    //During the InsertMessage() the posts that are the same get merged
                    if (nbr1.Length < cashedNbrOfDigitsForContactMatch || nbr2.Length < cashedNbrOfDigitsForContactMatch)
                        return match.Value;

                    if (digitsToCheck <= nbr1.Length && digitsToCheck <= nbr2.Length)
                    {
                        // Example with a digit count of 7, nbr1 +46701234567 and keys 0701234567
                        // and 0731234567: stripped they are 46701234567, 701234567 and 731234567.
                        // Round one compares 7 digits, 1234567 in all three, so nothing goes;
                        // round two compares 01234567 with 01234567 and 31234567, the second key
                        // is dropped and the first post is returned.
                        isTheSame = (nbr1.Substring(nbr1.Length - digitsToCheck).Equals(nbr2.Substring(nbr2.Length - digitsToCheck)));
                        if (!isTheSame)
                        {
                            // Removals are collected and applied after the loop because a
                            // Dictionary cannot be changed while it is enumerated.
                            keysToRemove.Add(match.Key);
                        }
                    }
                    else
                    {
                        // Our numbers are both shorter than digitsToCheck, therefor return the first match. Typical case: the number belongs to an operator like Galrotro, which has few digits.
                        return match.Value;
                    }
                }

                foreach (string key in keysToRemove)
                {
                    possibleMatches.Remove(key);
                }
                // Cleared so the next round starts with an empty removal list.
                keysToRemove.Clear();
            }

            // 	The only match is the best match
            foreach (KeyValuePair<string, PhoneBookPostObject> match in possibleMatches)
            {
                // With one candidate left it is returned here; the null below is reached only when
                // every candidate was removed.
                return match.Value;
            }
            //possibleMatches is empty and no direct match found.
            return null;
        }

        /// <summary>
        /// Scans from slot 1 upward and returns the first unused slot, or -1 when SimIndexUsed is
        /// null or every slot is taken. The slot is not marked here; SavePostToPhoneBook sets the
        /// flag only after the SIM write reports success.
        /// </summary>
        internal int GetFreeSimIndex()
        {
            if (this.SimIndexUsed != null)
            {
                for (int i = 1; i < SimIndexUsed.Length; i++)
                {
                    if (this.SimIndexUsed[i] == false)
                    {
                        //Found a available index
                        m_lastFreeIndex = i;
                        return m_lastFreeIndex;
                    }
                }
            }
            return -1; //No Free index available
        }

        /// <summary>
        /// The setter raises the change on every assignment, even of the same post, so bound views
        /// reselect each time.
        /// </summary>
        public PhoneBookPostObject SelectedPhoneBookPost
        {
            get { return mSelectedPhoneBookPost; }
            set
            {
                mSelectedPhoneBookPost = value;
                FirePropertyChanged("SelectedPhoneBookPost");
            }
        }
        PhoneBookPostObject mSelectedPhoneBookPost;

        #endregion
        #endregion

        #region ModelComponentBase overrides

        /// <summary>
        /// Commands of this component are always executable.
        /// </summary>
        protected override bool mCanExecute
        {
            get { return true; }
        }

        /// <summary>
        /// Maps command message strings to the import, export and add actions; any other string is
        /// ignored.
        /// </summary>
        protected override void HandleCommandExecute(String message)
        {
            switch (message)
            {
                case "ImportPhoneBook":
                    this.CommandImportPhoneBook();
                    break;
                case "ExportPhoneBook":
                    this.CommandExportPhoneBook();
                    break;
                case "AddPostToPhoneBook":
                    this.CommandAddPostToPhoneBook();
                    break;
            }
        }
        #endregion

        #region Sync methods

        /// <summary>
        ///		Method for synchronizing the phonebook by reading the SIM card saved posts 
        ///		and comparing it with locally stored posts
        /// </summary>
        private void syncPhoneBook()
        {
            // Get the amount of free positions on sim
            int result = 0;
            
            // result receives the modem status code, where 0 means success; the loop below retries
            // up to 10 times, 3 seconds apart, so this step can block for about 30 seconds.
            PhoneBookStorageStatus storageSpace = this.Device.Interface.GetPhoneBookStorageStatus(ref result);

            // The free-slot estimate is taken from this first reading, before any retry.
            this.freePositionsOnSim = storageSpace.spaceOnSIM - storageSpace.nbrOfPostsOnSIM;

            int waitIt = 0;
            while (result != 0 && waitIt < 10)
            {
                waitIt++;
                Thread.Sleep(3000);
                storageSpace = this.Device.Interface.GetPhoneBookStorageStatus(ref result);
            }

            // Shown as used/total, for example 12/250 for 12 entries in 250 slots.
            this.Configuration.PhoneBookMemoryLeft = storageSpace.nbrOfPostsOnSIM.ToString() + "/" + storageSpace.spaceOnSIM.ToString();
            // A new array on each sync, sized spaceOnSIM + 1 so SIM indexes 1 to spaceOnSIM are
            // used directly; all flags start false and are set below for each entry the SIM
            // reports.
            this.SimIndexUsed = new bool[storageSpace.spaceOnSIM + 1];

            //update IsSavedOnSim
            var query = from p in this.ThePhoneBook
                        where p.IsSavedOnSim
                        select p;
            foreach (PhoneBookPostObject post in query)
            {
                // Every post first loses its SIM mark, on disk too; only posts matched to a SIM
                // entry below get it back.
                post.IsSavedOnSim = false;
                this.UpdatePostDisk(post);
            }
            List<PhoneBookPostObject> unsavedPosts = new List<PhoneBookPostObject>();
            List<PhoneBookPost> simPBook = this.Device.Interface.GetPhoneBook(ref result);
            // A null phonebook from the modem ends the sync here, after the marks above were
            // cleared and before any slot is flagged.
            if (simPBook == null)
            {
                return;
            }
            String name = "";
            foreach (PhoneBookPost simPost in simPBook)
            {
                // An entry whose index is beyond the reported capacity would fall outside
                // SimIndexUsed, so it is logged and skipped.
                if (simPost.index > storageSpace.spaceOnSIM)
                {
                    MbmFramework.Debug.Log(Severity.Critical, "Invalid Phonebook index");
                    continue;
                }

                this.SimIndexUsed[simPost.index] = true;

                //Check with SimId if we have a phonebook entry with this for updating
                PhoneBookPostObject phonePostObject;

                // First the post that already claims this slot number is looked up.
                phonePostObject = this.GetPostFromSimId(simPost.index);

                //Unpack name
                string[] nameField = simPost.name.Split('/');
                // Names of the form Name/Letter are split; any other name, including one with more
                // than one slash, is kept whole.
                if (nameField.Length == 2)
                {
                    name = nameField[0];
                }
                else
                {
                    name = simPost.name;
                }
                //Check if post exists in phonebook
                if ((phonePostObject != null)  && (phonePostObject.Name == name))
                {
                    phonePostObject.IsSavedOnSim = true;
                    this.UpdatePostDisk(phonePostObject);
                    continue;
                }
                else // Post not exist in phonebook delete phonebook reference from post
                {
                    // The slot belongs to this SIM entry, so a post that claimed it under a
                    // different name loses that claim; ResetSimId does nothing when no post
                    // claimed it.
                    this.ResetSimId(phonePostObject, simPost.index);

                    // Cut-off name means its original name is longer than the space on the SIM.
                    PhoneBookPostObject foundContact = this.GetCutOffSimContact(name, simPost.number);
                    //If we find a contact with same name and number we connect them
                    if (foundContact != null)
                    {
                        // Mark post as belonging to sim
                        foundContact.IsSavedOnSim = true;
                        // UpdateSimId gives the slot to the first of the contact's numbers equal
                        // to the SIM number, checking mobile, work, home and other in that order.
                        this.UpdateSimId(foundContact, simPost.number, simPost.index);
                        this.UpdatePostDisk(foundContact);
                    }
                    else // Not found post code. Need to convert name from SIM before potentially inserting in db.
                    {
                        // Unknown entries become new posts held in unsavedPosts; entries with the
                        // same base name, such as Ann/M and Ann/W, merge into one post, as in the
                        // CSV import.
                        if (nameField.Length == 2)
                        {
                            IEnumerable<PhoneBookPostObject> tmpIn;
                            tmpIn = unsavedPosts.Where(p => p.Name.Equals(nameField[0]) && (p.LegacyNumberFormat.Equals(false)));

                            PhoneBookPostObject newPost;
                            if (tmpIn.Count() == 0)
                            {
                                newPost = ModelObjectFactory.Create<PhoneBookPostObject>();
                                newPost.Name = nameField[0];
                                unsavedPosts.Add(newPost);
                            }
                            else
                            {
                                newPost = tmpIn.First();
                            }

                            // A T entry carries no real number: its slot becomes the other-number
                            // slot and OtherNumber is set empty. An unrecognised letter falls back
                            // to the mobile fields.
                            switch (nameField[1])
                            {
                                case "M":
                                    newPost.MobileNumberSimID = simPost.index;
                                    newPost.MobileNumber = simPost.number;
                                    break;
                                case "H":
                                    newPost.HomeNumberSimID = simPost.index;
                                    newPost.HomeNumber = simPost.number;
                                    break;
                                case "W":
                                    newPost.WorkNumberSimID = simPost.index;
                                    newPost.WorkNumber = simPost.number;
                                    break;
                                case "O":
                                    newPost.OtherNumberSimId = simPost.index;
                                    newPost.OtherNumber = simPost.number;
                                    break;
                                case "T":
                                    newPost.OtherNumberSimId = simPost.index;
                                    newPost.OtherNumber = "";
                                    break;
                                default:
                                    newPost.MobileNumberSimID = simPost.index;
                                    newPost.MobileNumber = simPost.number;
                                    break;
                            }


                        }
                        else
                        {
                            // A SIM name without exactly one slash becomes a legacy post holding
                            // only a mobile number.
                            PhoneBookPostObject newPost = ModelObjectFactory.Create<PhoneBookPostObject>();
                            newPost.MobileNumberSimID = simPost.index;
                            newPost.Name = simPost.name;
                            newPost.MobileNumber = simPost.number;
                            newPost.LegacyNumberFormat = true;
                            unsavedPosts.Add(newPost);

                        }
                    }
                }
            }
            // Unknown SIM entries join the phonebook only if the user answers Yes; otherwise they
            // stay on the SIM with their slots flagged as used but are not added.
            if (unsavedPosts.Count > 0)
            {
                MbmFramework.Debug.Log(Severity.Info, "UnsavedContactsFound= " + unsavedPosts.Count);

                string txt = Message.ThereAreContactsOnTheSim + " " + "\r\n\r\n " + Message.DoYouWantToCopyThem;
                string definedEvent = "FromSIM" + this.Device.Interface.GetIMSI(ref result);
                MbmDialogResult userResult = MbmPresentation.UserMessage.Show(txt, Message.UnsavedContactsFound,
                     MbmMessageBoxButton.YesNo, MbmMessageBoxImage.Question, 400, 200, MbmDialogIdentifier.CopyContactsFromSim, definedEvent,
                     Enums.CloseMessageBoxOnEvent.CloseEveryTime);

                //User wants to save Contacts from Sim to PhonebBook
                if (userResult == MbmDialogResult.Yes)
                {
                    // Adding to the bound collection is marshalled to the main thread; each post
                    // is marked as on the SIM, written to disk and then shown.
                    MbmFramework.Thread.ExecuteOnMainThread(() =>
                    {
                        foreach (PhoneBookPostObject post in unsavedPosts)
                        {
                            post.IsSavedOnSim = true;
                            InsertPostDisk(post);
                            this.ThePhoneBook.Add(post);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Update a postobjects simid according to the number
        /// </summary>
        /// <param name="contact">Phonebok post to update</param>
        /// <param name="number">Number to check</param>
        /// <param name="id">Id fthe contact</param>
        private void UpdateSimId(PhoneBookPostObject contact, string number, int id)
        {
            // Only the first number equal to the SIM number gets the slot; if none is equal, the
            // contact keeps its slot IDs.
            if (number == contact.MobileNumber)
            {
                contact.MobileNumberSimID = id;
            }
            else if (number == contact.WorkNumber)
            {
                contact.WorkNumberSimID = id;
            }
            else if (number == contact.HomeNumber)
            {
                contact.HomeNumberSimID = id;
            }
            else if (number == contact.OtherNumber)
            {
                contact.OtherNumberSimId = id;
            }
        }

        /// <summary>
        /// Reset the corresponding simId to  free it
        /// </summary>
        /// <param name="postObject">Phonebook post that holds the simId</param>
        /// <param name="simId">The simId to search for</param>
        private void ResetSimId(PhoneBookPostObject postObject, int simId)
        {
            // Clears only the first of the four slot IDs equal to simId, checking mobile, home,
            // work and other in that order, sets it to -1, and writes the post to disk only if
            // something changed.
            if (postObject != null)
            {
                bool changePostObject = false;
                if (postObject.MobileNumberSimID == simId)
                {
                    changePostObject = true;
                    postObject.MobileNumberSimID = -1;
                }
                else if (postObject.HomeNumberSimID == simId)
                {
                    changePostObject = true;
                    postObject.HomeNumberSimID = -1;
                }
                else if (postObject.WorkNumberSimID == simId)
                {
                    changePostObject = true;
                    postObject.WorkNumberSimID = -1;
                }
                else if (postObject.OtherNumberSimId == simId)
                {
                    changePostObject = true;
                    postObject.OtherNumberSimId = -1;
                }

                if (changePostObject)
                {
                    UpdatePostDisk(postObject);
                }
            }
        }


        #endregion

        #region Public actions

        /// <summary>
        ///		Method for importing WM5 Phonebook Data, runs until the import has been done once.
        /// </summary>
        private void ImportDataFromWm5()
        {
            // The configuration flag makes this a one-time import: once it is set, later starts
            // return here.
            if (Configuration.Wm5SmsPhoneBookSync) return;

            bool changedConfiguration = false;


            //Import PhoneBook
            if (System.IO.File.Exists(MbmFramework.FileSystem.NorviraPhoneBookPath))
            {

                MbmFramework.Debug.Log(Severity.Info, "Importing WM5 Phonebook data: {0}", MbmFramework.FileSystem.NorviraPhoneBookPath);

                // The import goes through ExecuteOnMainThread; this method is itself called from
                // the main-thread block in InitializeComponent.
                MbmFramework.Thread.ExecuteOnMainThread(() => ImportPhoneBook(MbmFramework.FileSystem.NorviraPhoneBookPath));
                changedConfiguration = true;
            }

            // The flag is set once the file exists and the import has been dispatched, whatever
            // ImportPhoneBook returns; without the file it stays clear and the check repeats on
            // the next start.
            if (changedConfiguration)
            {
                Configuration.UpdateWm5SmsPhoneBookSync(true);
            }
        }

        /// <summary>
        /// Method for deleting a post from the phonebook
        /// </summary>
        /// <param name="post">The phonebook post that should be deleted</param>
        /// <returns>The status of the operation</returns>
        public bool DeletePostFromPhoneBook(PhoneBookPostObject post)
        {
            // ask
            if (!post.Name.Equals(String.Empty) && MbmDialogResult.Yes != MbmPresentation.UserMessage.Show(Message.DeleteContactQuestion, Message.DeleteContact, MbmMessageBoxButton.YesNo, MbmMessageBoxImage.Question))
            {
                // A post with an empty name, such as a blank row from AddNewPost, is removed
                // without asking; otherwise any answer but Yes cancels and returns false.
                return false;
            }

            int result = 0;

            // Only posts with a positive ID are on disk; for others result stays 0, which later
            // skips the SMS receiver cleanup.
            if (post.ID > 0)
            {
                result = DeletePostDisk(post);
            }

            if (post.IsSavedOnSim)
            {
                // Each number with a SIM slot has its SIM entry deleted, its flag in SimIndexUsed
                // cleared and the free-slot counter raised by one; its slot ID becomes -1.
                if (post.MobileNumberSimID > 0)
                {
                    PhoneBookPost tmpPost = new PhoneBookPost();
                    tmpPost.index = post.MobileNumberSimID;
                    this.Device.Interface.DeletePostInPhoneBook(tmpPost);
                    // The SIM delete is sent even before the first sync has created SimIndexUsed;
                    // only the flag update waits for the array.
                    if (this.SimIndexUsed != null)
                    {
                        SimIndexUsed[post.MobileNumberSimID] = false;
                    }

                    post.MobileNumberSimID = -1;
                    UpdateFreePositionsOnSim();
                }
                if (post.WorkNumberSimID > 0)
                {
                    PhoneBookPost tmpPost = new PhoneBookPost();
                    tmpPost.index = post.WorkNumberSimID;
                    this.Device.Interface.DeletePostInPhoneBook(tmpPost);
                    if (this.SimIndexUsed != null)
                    {
                        SimIndexUsed[post.WorkNumberSimID] = false;
                    }

                    post.WorkNumberSimID = -1;
                    UpdateFreePositionsOnSim();
                }
                if (post.HomeNumberSimID > 0)
                {
                    PhoneBookPost tmpPost = new PhoneBookPost();
                    tmpPost.index = post.HomeNumberSimID;
                    this.Device.Interface.DeletePostInPhoneBook(tmpPost);
                    if (this.SimIndexUsed != null)
                    {
                        SimIndexUsed[post.HomeNumberSimID] = false;
                    }

                    post.HomeNumberSimID = -1;
                    UpdateFreePositionsOnSim();
                }
                if (post.OtherNumberSimId > 0)
                {
                    PhoneBookPost tmpPost = new PhoneBookPost();
                    tmpPost.index = post.OtherNumberSimId;
                    this.Device.Interface.DeletePostInPhoneBook(tmpPost);
                    if (this.SimIndexUsed != null)
                    {
                        SimIndexUsed[post.OtherNumberSimId] = false;
                    }

                    post.OtherNumberSimId = -1;
                    UpdateFreePositionsOnSim();
                }
            }

            // Get the amount of free positions on sim
            int localResult = 0;
            // The displayed used/total figure is read again from the modem after the deletions;
            // its status code is not checked.
            PhoneBookStorageStatus storageSpace = this.Device.Interface.GetPhoneBookStorageStatus(ref localResult);

            this.Configuration.PhoneBookMemoryLeft = storageSpace.nbrOfPostsOnSIM.ToString() + "/" + storageSpace.spaceOnSIM.ToString();

            // Memory removal, group cleanup and search refresh run on the calling thread here,
            // while the batch path marshals them to the main thread.
            bool removed = DeletePost(post);
            Groups.ContactDeletedFromPhonebook(post);
            Search.Refresh();

            // Receivers in stored messages lose their link to the post only when it was removed
            // from memory and the disk delete returned 1.
            if (removed && result == 1)
            {
                foreach (SMSObject singleSms in this.SMSList.SMSs)
                {
                    foreach (SMSReciverObject reciver in singleSms.Recivers.TheRecivers)
                    {
                        if (reciver.PhoneBookPost == post)
                        {
                            reciver.PhoneBookPost = null;
                        }
                    }
                }
            }

            return removed;
        }


        /// <summary>
        /// Method for deleting posts from the phonebook
        /// </summary>
        /// <param name="ids">The ids of the phonebook posts that should be deleted</param>
        /// <returns>The status of the operation</returns>
        public bool DeletePostFromPhoneBook(int[] ids)
        {
            // IsResendingOutbox is held true while the background thread deletes and set false
            // when it finishes.
            SendMessage.IsResendingOutbox = true;
            // Posts are deleted on a new thread with no question per post; the method returns true
            // at once, before any deletion has happened.
            MbmFramework.Thread.ExecuteOnNewThread("DeletePhonebookPosts", () =>
                {
                    foreach (int id in ids)
                    {
                        PhoneBookPostObject post = GetPostFromId(id);
                        // IDs that no longer match a post in memory are skipped.
                        if (post != null)
                        {
                            DeletePostFromPhoneBookNoQuestion(post);
                        }
                    }
                    SendMessage.IsResendingOutbox = false;
                });
            return true;
        }

        /// <summary>
        /// Called before the SIM writes of a save. If the SIM lacks room for the post's numbers
        /// that have no slot yet, the user is told, and a post with no number on the SIM yet
        /// becomes disk-only; a post that already has numbers on the SIM stays marked.
        /// </summary>
        private void ValidateFreeSimPositions(PhoneBookPostObject post)
        {
            if (post.IsSavedOnSim)
            {
                bool wasSavedSim = false;
                // Example: freePositionsOnSim is 1 and a new contact has mobile and work numbers
                // without slots, so two slots are needed; AvailablePositionsOnSim returns false,
                // the message is shown and IsSavedOnSim is cleared.
                bool availablePositionsOnSim = this.AvailablePositionsOnSim(post, ref wasSavedSim);
                if (!availablePositionsOnSim)
                {
                    MbmPresentation.UserMessage.Show(Message.CouldNotSaveContactOnSim, Message.MessageBoxOutOfMemoryHeader,
                        MbmMessageBoxButton.OK, MbmMessageBoxImage.Information);

                    if (wasSavedSim == false)
                    {
                        post.IsSavedOnSim = false;
                    }
                }
            }
        }

        /// <summary>
        /// Method for saving a phonebook post to the phonebook
        /// </summary>
        /// <param name="post">The post that should be saved</param>
        public bool SavePostToPhoneBook(PhoneBookPostObject post)
        {
            string errorMessage = "";
            // ValidatePhoneBookPost returns true when something is wrong, so this branch is the
            // error case: the message is shown and nothing is saved.
            if (ValidatePhoneBookPost(post, ref errorMessage))
            {
                MbmPresentation.UserMessage.Show(errorMessage, ((Calvalin.Mbm.Message.Message)Message).MessageBoxMissingInformationHeader, MbmMessageBoxButton.OK, MbmMessageBoxImage.Information);
                return false;
            }

            int result = 0;
            // onSim is not changed below, so the method returns true whenever validation passes.
            bool onSim = true;


            // Ending the edit first commits the edited values that the SIM writes and the disk
            // save below read.
            post.EndEdit();
            ValidateFreeSimPositions(post);

            if (post.IsSavedOnSim)
            {
                bool savedSim = false;
                string postNameSim = post.Name;
                // SIM names are cut to 16 characters before the suffix is added, which
                // GetCutOffSimContact allows for when matching SIM entries back to contacts.
                // Example: Alexandra Johansson is written as Alexandra Johans/M.
                if (post.Name.Length > 16) postNameSim = post.Name.Substring(0, 16);

                if (!post.MobileNumber.Equals(string.Empty))
                {
                    // A number without a slot takes the first free one; an existing slot is
                    // reused, so the SIM entry is overwritten in place.
                    if (post.MobileNumberSimID < 1)
                    {
                        post.MobileNumberSimID = GetFreeSimIndex();
                    }
                    // Legacy posts keep a SIM name without the /M suffix, which is how
                    // syncPhoneBook recognises them as legacy again.
                    if (!post.LegacyNumberFormat)
                    {
                        PhoneBookPost entry = new PhoneBookPost();
                        entry.index = post.MobileNumberSimID;
                        entry.name = postNameSim + "/M";
                        entry.number = post.MobileNumber;

                        result = this.Device.Interface.SavePostToPhoneBook(entry);
                    }
                    else
                    {
                        //Workaround for legacy support, ie Phonebook Data transferred from WM5 compatible versions of MBM
                        //Do not put /X after name in the SIM record
                        PhoneBookPost entry = new PhoneBookPost();
                        entry.index = post.MobileNumberSimID;
                        entry.name = postNameSim;
                        entry.number = post.MobileNumber;

                        result = this.Device.Interface.SavePostToPhoneBook(entry);
                    }
                    //Error handling if post not saved on the SIM
                    if (result == 0)
                    {
                        // A result of 0 from the modem counts as success; only then are savedSim
                        // and the slot flag set. A failed write leaves the slot ID on the post
                        // with the flag clear.
                        savedSim = true;
                        if (this.SimIndexUsed != null)
                        {
                            this.SimIndexUsed[post.MobileNumberSimID] = true;
                        }
                    }
                }
                // Work, home and other numbers follow the same pattern with the suffixes /W, /H
                // and /O and no legacy variant.
                if (!post.WorkNumber.Equals(string.Empty))
                {
                    if (post.WorkNumberSimID < 1)
                    {
                        post.WorkNumberSimID = GetFreeSimIndex();
                    }
                    PhoneBookPost entry = new PhoneBookPost();
                    entry.index = post.WorkNumberSimID;
                    entry.name = postNameSim + "/W";
                    entry.number = post.WorkNumber;

                    result = this.Device.Interface.SavePostToPhoneBook(entry);
                    //Error handling if post not saved on the SIM
                    if (result == 0)
                    {
                        savedSim = true;
                        if (this.SimIndexUsed != null)
                        {
                            this.SimIndexUsed[post.WorkNumberSimID] = true;
                        }
                    }
                }
                if (!post.HomeNumber.Equals(string.Empty))
                {
                    if (post.HomeNumberSimID < 1)
                    {
                        post.HomeNumberSimID = GetFreeSimIndex();
                    }
                    PhoneBookPost entry = new PhoneBookPost();
                    entry.index = post.HomeNumberSimID;
                    entry.name = postNameSim + "/H";
                    entry.number = post.HomeNumber;


                    result = this.Device.Interface.SavePostToPhoneBook(entry);
                    //Error handling if post not saved on the SIM
                    if (result == 0)
                    {
                        savedSim = true;
                        if (this.SimIndexUsed != null)
                        {
                            this.SimIndexUsed[post.HomeNumberSimID] = true;
                        }
                    }
                }
                if (!post.OtherNumber.Equals(string.Empty))
                {
                    if (post.OtherNumberSimId < 1)
                    {
                        post.OtherNumberSimId = GetFreeSimIndex();
                    }

                    PhoneBookPost entry = new PhoneBookPost();
                    entry.index = post.OtherNumberSimId;
                    entry.name = postNameSim + "/O";
                    entry.number = post.OtherNumber;


                    result = this.Device.Interface.SavePostToPhoneBook(entry);
                    //Error handling if post not saved on the SIM
                    if (result == 0)
                    {
                        savedSim = true;
                        if (this.SimIndexUsed != null)
                        {
                            this.SimIndexUsed[post.OtherNumberSimId] = true;
                        }
                    }
                }
                // Empty posts break the sim
                this.UpdatePhoneBookPost(post);
                //if none of the numbers were saved on the SIM and there is no mobile number then a empty post is created
                if (!savedSim && post.MobileNumber.Equals(string.Empty))
                {
                    post.MobileNumber = "";
                    if (post.MobileNumberSimID < 1)
                    {
                        post.MobileNumberSimID = GetFreeSimIndex();
                    }
                    PhoneBookPost entry = new PhoneBookPost();
                    entry.index = post.MobileNumberSimID;
                    entry.name = postNameSim + "/T";
                    entry.number = "*";

                    result = this.Device.Interface.SavePostToPhoneBook(entry);
                    //Error handling if post not saved on the SIM
                    if (result == 0)
                    {
                        savedSim = true;
                        if (this.SimIndexUsed != null)
                        {
                            this.SimIndexUsed[post.MobileNumberSimID] = true;
                        }
                    }
                }
            }
            else
            {
                // A post no longer marked for the SIM has each SIM entry it holds deleted, the
                // flag cleared and the slot ID set to 0; this happens only once SimIndexUsed
                // exists.
                if (this.SimIndexUsed != null)
                {
                    if (post.MobileNumberSimID > 0)
                    {
                        // The free counter is raised before the delete is sent, whatever the modem
                        // returns.
                        this.UpdateFreePositionsOnSim();
                        PhoneBookPost tmpPost = new PhoneBookPost();
                        tmpPost.index = post.MobileNumberSimID;
                        this.Device.Interface.DeletePostInPhoneBook(tmpPost);
                        this.SimIndexUsed[post.MobileNumberSimID] = false;
                        post.MobileNumberSimID = 0;
                    }
                    if (post.WorkNumberSimID > 0)
                    {
                        this.UpdateFreePositionsOnSim();
                        PhoneBookPost tmpPost = new PhoneBookPost();
                        tmpPost.index = post.WorkNumberSimID;
                        this.Device.Interface.DeletePostInPhoneBook(tmpPost);
                        this.SimIndexUsed[post.WorkNumberSimID] = false;
                        post.WorkNumberSimID = 0;
                    }
                    if (post.HomeNumberSimID > 0)
                    {
                        this.UpdateFreePositionsOnSim();
                        PhoneBookPost tmpPost = new PhoneBookPost();
                        tmpPost.index = post.HomeNumberSimID;
                        this.Device.Interface.DeletePostInPhoneBook(tmpPost);
                        this.SimIndexUsed[post.HomeNumberSimID] = false;
                        post.HomeNumberSimID = 0;
                    }
                    if (post.OtherNumberSimId > 0)
                    {
                        this.UpdateFreePositionsOnSim();
                        PhoneBookPost tmpPost = new PhoneBookPost();
                        tmpPost.index = post.OtherNumberSimId;
                        this.Device.Interface.DeletePostInPhoneBook(tmpPost);
                        this.SimIndexUsed[post.OtherNumberSimId] = false;
                        post.OtherNumberSimId = 0;
                    }
                }
            }

            // A negative ID marks a post never written to disk; any other post is updated in
            // place.
            if (post.ID < 0)
            {
                InsertPostDisk(post);
            }
            else
            {
                UpdatePostDisk(post);
            }

            // Get the amount of free positions on sim
            PhoneBookStorageStatus storageSpace = this.Device.Interface.GetPhoneBookStorageStatus(ref result);

            // The status call above reuses result, replacing the code of the last SIM write.
            this.Configuration.PhoneBookMemoryLeft = storageSpace.nbrOfPostsOnSIM.ToString() + "/" + storageSpace.spaceOnSIM.ToString();

            foreach (SMSObject singleSms in SMSList.SMSs)
            {
                foreach (SMSReciverObject reciver in singleSms.Recivers.TheRecivers)
                {
                    // Receivers linked to this post whose number no longer matches any of its four
                    // numbers are unlinked; the next test then links every receiver whose number
                    // matches, whatever it pointed to before. Example with a digit count of 7: a
                    // receiver number +46701234567 is linked to a post whose mobile is 0701234567.
                    if ((reciver.PhoneBookPost == post) && (!IsNbrsMatching(reciver.PhoneNumber, post.MobileNumber)) && (!IsNbrsMatching(reciver.PhoneNumber, post.HomeNumber))
                        && (!IsNbrsMatching(reciver.PhoneNumber, post.OtherNumber)) && (!IsNbrsMatching(reciver.PhoneNumber, post.WorkNumber)))
                    {
                        reciver.PhoneBookPost = null;
                    }
                    if ((IsNbrsMatching(reciver.PhoneNumber, post.MobileNumber)) || (IsNbrsMatching(reciver.PhoneNumber, post.HomeNumber))
                        || (IsNbrsMatching(reciver.PhoneNumber, post.OtherNumber)) || (IsNbrsMatching(reciver.PhoneNumber, post.WorkNumber)))
                    {
                        reciver.PhoneBookPost = post;
                    }
                }
            }
            // Groups are told about the saved state of the post.
            Groups.UpdateGroup(post);

            // Update view
            ThePhoneBook.Remove(post);
            // Removing and adding the post again makes the sorted view place it by its possibly
            // changed name.
            ThePhoneBook.Add(post);

            return onSim;
        }

        /// <summary>
        /// Method for setting the phone number that should be saved to the phonebook
        /// </summary>
        /// <param name="p_phoneNumber">The phone number that should be saved</param>
        public void AddNumberToPhoneBook(String p_phoneNumber)
        {
            // Starts a blank post in edit mode with the given number as its mobile number,
            // switches the user to the phonebook tab and selects the post; nothing is stored until
            // SavePostToPhoneBook runs.
            PhoneBookPostObject newPhoneBookPost = AddNewPost();
            newPhoneBookPost.MobileNumber = p_phoneNumber;
            this.UserState.SelectedTab = (int)SMSGuiTabs.PhoneBook;

            this.OnNewPostInPhoneBook(newPhoneBookPost);
        }

        #endregion

        #region Local

        /// <summary>
        /// Method called when a new post will be saved in the phone book
        /// </summary>
        /// <param name="post">The post added</param>
        private void OnNewPostInPhoneBook(PhoneBookPostObject post)
        {
            this.SelectedPhoneBookPost = post;
        }

        /// <summary>
        /// Method for validating if the post is a valid post to save
        /// </summary>
        /// <param name="post">The post to validate</param>
        /// <returns>True if the post has an error</returns>
        private bool ValidatePhoneBookPost(PhoneBookPostObject post, ref string errorMessage)
        {
            errorMessage = "";
            bool hasError = false;

            // Only a name that is empty or whitespace counts as an error; the numbers are not
            // checked.
            if (post.Name.Trim() == string.Empty)
            {
                errorMessage = Message.StateName;
                hasError = true;
            }

            return hasError;
        }

        /// <summary>
        /// Update the phonebook post
        /// </summary>
        /// <param name="post">Phonebook post that should be updated</param>
        private void UpdatePhoneBookPost(PhoneBookPostObject post)
        {
            if (post.IsSavedOnSim)
            {
                if (this.SimIndexUsed != null)
                {
                    // For each number that is now empty but still holds a slot, the SIM entry is
                    // deleted, its flag cleared and the slot ID set to -1; nothing happens before
                    // the first sync has created SimIndexUsed.
                    if (post.MobileNumber.Equals(string.Empty))
                    {
                        if (post.MobileNumberSimID > 0)
                        {
                            PhoneBookPost entry = new PhoneBookPost();
                            entry.index = post.MobileNumberSimID;
                            this.Device.Interface.DeletePostInPhoneBook(entry);
                            this.SimIndexUsed[post.MobileNumberSimID] = false;
                            post.MobileNumberSimID = -1;
                        }
                    }
                    if (post.WorkNumber.Equals(string.Empty))
                    {
                        if (post.WorkNumberSimID > 0)
                        {
                            PhoneBookPost entry = new PhoneBookPost();
                            entry.index = post.WorkNumberSimID;
                            this.Device.Interface.DeletePostInPhoneBook(entry);
                            this.SimIndexUsed[post.WorkNumberSimID] = false;
                            post.WorkNumberSimID = -1;
                        }
                    }
                    if (post.HomeNumber.Equals(string.Empty))
                    {
                        if (post.HomeNumberSimID > 0)
                        {
                            PhoneBookPost entry = new PhoneBookPost();
                            entry.index = post.HomeNumberSimID;
                            this.Device.Interface.DeletePostInPhoneBook(entry);
                            this.SimIndexUsed[post.HomeNumberSimID] = false;
                            post.HomeNumberSimID = -1;
                        }
                    }
                    if (post.OtherNumber.Equals(string.Empty))
                    {
                        if (post.OtherNumberSimId > 0)
                        {
                            PhoneBookPost entry = new PhoneBookPost();
                            entry.index = post.OtherNumberSimId;
                            this.Device.Interface.DeletePostInPhoneBook(entry);
                            this.SimIndexUsed[post.OtherNumberSimId] = false;
                            post.OtherNumberSimId = -1;
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Method for deleting a post from the phonebook
        /// </summary>
        /// <param name="post">The phonebook post that should be deleted</param>
        /// <returns>The status of the operation</returns>
        private bool DeletePostFromPhoneBookNoQuestion(PhoneBookPostObject post)
        {
            int result = 0;

            if (post.ID > 0)
            {
                result = this.DeletePostDisk(post);
            }

            // SIM entries are removed here only once SimIndexUsed exists, unlike the interactive
            // delete, which sends the SIM delete regardless.
            if (post.IsSavedOnSim && this.SimIndexUsed != null)
            {
                if (post.MobileNumberSimID > 0)
                {
                    PhoneBookPost tmpPost = new PhoneBookPost();
                    tmpPost.index = post.MobileNumberSimID;
                    this.Device.Interface.DeletePostInPhoneBook(tmpPost);
                    this.SimIndexUsed[post.MobileNumberSimID] = false;
                    post.MobileNumberSimID = -1;
                    this.UpdateFreePositionsOnSim();
                }
                if (post.WorkNumberSimID > 0)
                {
                    PhoneBookPost tmpPost = new PhoneBookPost();
                    tmpPost.index = post.WorkNumberSimID;
                    this.Device.Interface.DeletePostInPhoneBook(tmpPost);
                    this.SimIndexUsed[post.WorkNumberSimID] = false;
                    post.WorkNumberSimID = -1;
                    this.UpdateFreePositionsOnSim();
                }
                if (post.HomeNumberSimID > 0)
                {
                    PhoneBookPost tmpPost = new PhoneBookPost();
                    tmpPost.index = post.HomeNumberSimID;
                    this.Device.Interface.DeletePostInPhoneBook(tmpPost);
                    this.SimIndexUsed[post.HomeNumberSimID] = false;
                    post.HomeNumberSimID = -1;
                    this.UpdateFreePositionsOnSim();
                }
                if (post.OtherNumberSimId > 0)
                {
                    PhoneBookPost tmpPost = new PhoneBookPost();
                    tmpPost.index = post.OtherNumberSimId;
                    this.Device.Interface.DeletePostInPhoneBook(tmpPost);
                    this.SimIndexUsed[post.OtherNumberSimId] = false;
                    post.OtherNumberSimId = -1;
                    this.UpdateFreePositionsOnSim();
                }
            }

            // Get the amount of free positions on sim
            int localResult = 0;
            PhoneBookStorageStatus storageSpace = this.Device.Interface.GetPhoneBookStorageStatus(ref localResult);

            this.Configuration.PhoneBookMemoryLeft = storageSpace.nbrOfPostsOnSIM.ToString() + "/" + storageSpace.spaceOnSIM.ToString();

            // The collection, group and search updates are marshalled to the main thread because
            // this method runs on the background thread started by the batch delete.
            MbmFramework.Thread.ExecuteOnMainThread(() =>
            {
                this.DeletePost(post);
                Groups.ContactDeletedFromPhonebook(post);
                Search.Refresh();
            });

            // Receiver cleanup runs on this thread and depends only on the disk delete result.
            if (result == 1)
            {
                foreach (SMSObject singleSms in this.SMSList.SMSs)
                {
                    foreach (SMSReciverObject reciver in singleSms.Recivers.TheRecivers)
                    {
                        if (reciver.PhoneBookPost == post)
                        {
                            reciver.PhoneBookPost = null;
                        }
                    }
                }
            }

            // A post that was never on disk returns false even though it is still removed from
            // memory.
            return result == 1;
        }

        /// <summary>
        /// Check if there is space for the contact
        /// </summary>
        /// <param name="post">Contact to try to save</param>
        /// <param name="numbersOnSim">Are there any numbers on Sim</param>
        /// <returns>True if there is space on sim</returns>
        private bool AvailablePositionsOnSim(PhoneBookPostObject post, ref bool numbersOnSim)
        {
            bool returnState = false;


            int keyCount = 0;
            numbersOnSim = false;

            // Counts the non-empty numbers that have no slot yet, and reports through numbersOnSim
            // whether any number already has one.
            if (!post.MobileNumber.Equals(string.Empty))
            {
                if (post.MobileNumberSimID < 1)
                {
                    keyCount++;
                }
                else
                {
                    numbersOnSim = true;
                }
            }
            if (!post.WorkNumber.Equals(string.Empty))
            {
                if (post.WorkNumberSimID < 1)
                {
                    keyCount++;
                }
                else
                {
                    numbersOnSim = true;
                }
            }
            if (!post.HomeNumber.Equals(string.Empty))
            {
                if (post.HomeNumberSimID < 1)
                {
                    keyCount++;
                }
                else
                {
                    numbersOnSim = true;
                }
            }
            if (!post.OtherNumber.Equals(string.Empty))
            {
                if (post.OtherNumberSimId < 1)
                {
                    keyCount++;
                }
                else
                {
                    numbersOnSim = true;
                }
            }

            // If enough slots remain they are reserved by lowering the counter; otherwise the
            // counter is left as it is and false is returned. Example: with a counter of 3 and two
            // numbers needing slots, the counter drops to 1 and true is returned.
            if (this.freePositionsOnSim >= keyCount)
            {
                this.freePositionsOnSim -= keyCount;
                returnState = true;
            }

            return returnState;
        }

        /// <summary>
        /// Update the free positions
        /// </summary>
        private void UpdateFreePositionsOnSim()
        {
            // Called once for each SIM entry deleted, balancing the reservation made in
            // AvailablePositionsOnSim.
            this.freePositionsOnSim += 1;
        }

        #endregion

        #region Functionalyty expanded to use in messagingscreens.
        /// <summary>
        /// Delete a list of contacts
        /// </summary>
        /// <param name="contacts">Contacts to delete</param>
        public void DeleteContactFromList(System.Collections.IList contacts)
        {
            if (contacts == null) return;

            SmsMessage message = MbmPresentation.MbmMessage.MessagingMessage;
            // As many selected contacts as the phonebook holds picks the delete-all wording, more
            // than one picks the plural wording, and otherwise the single-contact wording is used.
            bool allSelected = contacts.Count == ThePhoneBook.Count;
            bool multipleSelected = contacts.Count > 1;
            string header;
            string body;
            if (allSelected)
            {
                body = message.DeleteAllContactsQuestion;
                header = message.DeleteAllContacts;
            }
            else if (multipleSelected)
            {
                body = message.DeleteContactsQuestion;
                header = message.DeleteContacts;
            }
            else
            {
                body = message.DeleteContactQuestion;
                header = message.DeleteContact;
            }

            MbmDialogResult result = MbmPresentation.UserMessage.Show((body), (header), MbmMessageBoxButton.YesNo, MbmMessageBoxImage.Question);
            if (result == MbmDialogResult.Yes)
            {
                int counter = 0;
                // IDs are collected so the background batch delete can look each post up again;
                // that call returns before the deletion finishes.
                int[] idList = new int[contacts.Count];
                foreach (PhoneBookPostObject post in contacts)
                {
                    idList[counter++] = post.ID;
                }

                this.DeletePostFromPhoneBook(idList);
            }
        }

        public void CommandAddPostToPhoneBook()
        {
            // The new blank post becomes the selection so the view can open it for editing.
            SelectedPhoneBookPost = this.AddNewPost();
        }

        public void CommandImportPhoneBook()
        {
            OpenFileDialog openDlg = new OpenFileDialog();
            openDlg.Filter = "csv files (*.csv)|*.csv|xml files (*.xml)|*.xml|All files (*.*)|*.*";
            openDlg.ShowDialog();
            // If the dialog is cancelled the file name is empty, ImportPhoneBook returns false at
            // its File.Exists check, and the result is not shown to the user.
            ImportPhoneBook(openDlg.FileName);
        }

        public void CommandExportPhoneBook()
        {

            System.Windows.Forms.SaveFileDialog saveDlg = new SaveFileDialog();
            saveDlg.DefaultExt = "xml";
            // The filter only guides the extension the user picks; ExportPhoneBook writes CSV only
            // when the chosen path contains .csv.
            saveDlg.Filter = "xml files (*.xml)|*.xml|csv files (*.csv)|*.csv";
            saveDlg.ShowDialog();
            ExportPhoneBook(saveDlg.FileName);
        }

        #endregion

    }
}
