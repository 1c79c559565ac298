/*
 * Keeps the in-memory list of SMS objects that the messaging screens show, loaded from the on-disk
 * XML store and kept in step with it, since each change to a message is written back through
 * UpdateSms, InsertSms or DeleteSms. A single instance is created lazily, and InitializeComponent
 * must run once before use: it loads the disk list, imports a one-time WM5 binary store,
 * synchronises with the SIM when the module is accessible, and only then subscribes to
 * module-state and SIM-storage-full events. The selected folder and sort order act as a filter
 * over the shared list, which FilteredMessages recomputes on each read, and property-change
 * notifications tell the bound view to refresh. Deleting, moving to trash and recovering change a
 * message's folder status, remove any SIM copy and refresh the SIM memory text in the
 * configuration.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Reflection;
using System.Text;
using System.Linq;
using System.IO;

using Calvalin.MBM;
using Calvalin.Mbm.ModelObject;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Legacy;
using Calvalin.Mbm.Modem;
using Calvalin.Mbm.Debug;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.MbmSystem;
using Calvalin.Mbm.DataAccess;
using Calvalin.Mbm.MbmProcess;
using System.Windows;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

#endregion

namespace Calvalin.Mbm.ModelComponent
{
    using SmsSortOrder = Calvalin.Mbm.Enums.SmsSortOrder;

    /// <summary>
    /// The message store component
    /// </summary>
    class MessageStoreComponent : ModelComponentBase, IMessageStoreComponent
    {
        #region Private member variables

        /// <summary>
        /// Set from the device storage status during sync, after SIM toggles and by the
        /// storage-full event; while true, ToggleSimStoredClick will not save to the SIM and shows
        /// a message instead.
        /// </summary>
        private bool m_isSimStorageFull = false;
        /// <summary>
        /// The master list of all messages in every folder. It is created in the constructor, so it
        /// is never null afterwards, and updateSmsList clears and refills it in place, so
        /// references held elsewhere stay valid.
        /// </summary>
        private List<SMSObject> m_smsList;
        private SmsSortOrder m_sortOrder;
        /// <summary>
        /// Folder whose messages FilteredMessages returns; it is set by UpdateFilter and holds the
        /// enum's default value until then.
        /// </summary>
        private SMSGuiStatus m_SelectedFolder;

        #endregion

        #region Properties

        /// <summary>
        /// Each service property below resolves its component from the factory on every access
        /// instead of caching it.
        /// </summary>
        private IPhoneBook PhoneBook
        {
            get { return ModelComponentFactory.GetInstance<IPhoneBook>(); }
        }

        private IDeviceComponent Device
        {
            get { return ModelComponentFactory.GetInstance<IDeviceComponent>(); }
        }

        private IMessagingUserState UserState
        {
            get { return ModelComponentFactory.GetInstance<IMessagingUserState>(); }
        }

        private ISmsConfigComponent Configuration
        {
            get { return ModelComponentFactory.GetInstance<ISmsConfigComponent>(); }
        }

        /// <summary>
        /// Source of the localised captions and question texts used in the dialogs of this class.
        /// </summary>
        private Calvalin.Mbm.Message.SmsMessage Message
        {
            get { return MbmPresentation.MbmMessage.MessagingMessage; }
        }

        private ISendMessageComponent SendMessage
        {
            get { return ModelComponentFactory.GetInstance<ISendMessageComponent>(); }
        }

        private ISearchManager Search
        {
            get { return ModelComponentFactory.GetInstance<ISearchManager>(); }
        }

        /// <summary>
        /// The persistent store; a change to an SMS survives a restart only if it is written here.
        /// </summary>
        private ISmsXmlDataSource SmsListOnDisk
        {
            get { return DataSourceFactory.SmsXmlDataSource; }
        }

        public SmsSortOrder SortOrder
        {
            get
            {
                return m_sortOrder;
            }
            set
            {
                // Assigning the same value fires nothing; a new value notifies FilteredMessages,
                // whose order depends on it, and then SortOrder itself.
                if (value != m_sortOrder)
                {
                    m_sortOrder = value;
                    FirePropertyChanged("FilteredMessages");
                    FirePropertyChanged("SortOrder");
                }
            }
        }

        public List<SMSObject> SMSs
        {
            get
            {
                return m_smsList;
            }
        }

        /// <summary>
        /// Recomputed on every read: takes the messages whose Status equals the selected folder,
        /// orders them by SortOrder and returns a new list, so changing the result does not change
        /// the master list. The empty setter lets a binding assign a value with no effect.
        /// </summary>
        public List<SMSObject> FilteredMessages
        {
            get
            {
                if (m_smsList == null)
                {
                    return new List<SMSObject>();
                }

                var res = from sms in m_smsList
                          where sms.Status == m_SelectedFolder
                          select sms;
                res = sortSmsList(res);
                return res.ToList();
            }
            set { }
        }

        public bool IsTrashFolderActive
        {
            // True only while the trash folder (SMSGUI_OUTBOX_DEL) is selected; the setter ignores
            // assignments.
            get { return m_SelectedFolder == SMSGuiStatus.SMSGUI_OUTBOX_DEL; }
            set { }
        }

        /// <summary>
        /// Number of inbox messages with status SMSSTATUS_SMSC_PENDING, kept current only by the
        /// UpdateCounters overloads.
        /// </summary>
        public int NbrOfNewSMS
        {
            get;
            set;
        }

        private static MessageStoreComponent mInstance;
        public static MessageStoreComponent Instance
        {
            get
            {
                // Created on first access without locking; because the constructor is private,
                // this property is the only way to get an instance.
                if (mInstance == null)
                {
                    mInstance = new MessageStoreComponent();
                }

                return mInstance;
            }
        }

        #endregion

        #region Init

        private MessageStoreComponent()
        {
            m_smsList = new List<SMSObject>();
        }

        /// <summary>
        /// The order of steps matters. The sort order is set first. The disk list is loaded before
        /// the phone book is bound, so every loaded receiver gets its contact. The WM5 import then
        /// appends to the loaded list. SIM sync runs only when the module state is above
        /// ModuleNotAccessible. Events are wired last, so the module-state handler cannot start a
        /// sync before the list is loaded.
        /// </summary>
        public override void InitializeComponent()
        {
            SortOrder = SmsSortOrder.LatestFirstMessage;
            List<SMSObject> smsOnDisk = SmsListOnDisk.GetSmsOnDisk();
            foreach (SMSObject sms in smsOnDisk)
            {
                m_smsList.Add(sms);
            }

            UpdateCounters();
            BindPhoneBookToSMS();
            FirePropertyChanged("FilteredMessages");

            ImportDataFromWm5();

            UpdateCounters(SMSStatus.SMSSTATUS_SMSC_PENDING);

            if (Device.ModuleState > ModuleState.ModuleNotAccessible)
            {
                SyncronizeComponent();
            }

            InitEvents();
        }

        /// <summary>
        /// Subscribes to module-state changes, then registers and starts the device's storage-full
        /// notification, which is routed to OnSMSMemoryFullEvent.
        /// </summary>
        void InitEvents()
        {
            Device.ModuleStateUpdated += HandleDeviceModuleStateUpdated;

            Device.Interface.RegisterCallback(Calvalin.MBM.EventType.EVT_DLG_STG_FULL, new Calvalin.MBM.SMSMemoryFullEventhandler(OnSMSMemoryFullEvent));
            Device.Interface.StartNotify(Calvalin.MBM.EventType.EVT_DLG_STG_FULL);
        }

        /// <summary>
        /// Resynchronises with the SIM only on a locked-to-unlocked transition, as the device
        /// component judges it from the new and old values.
        /// </summary>
        void HandleDeviceModuleStateUpdated(object sender, ModuleStateUpdatedEventArgs e)
        {
            if (Device.IsModuleStateFromLockedToUnlocked(e.NewValue, e.OldValue))
            {
                SyncronizeComponent();
            }
        }

        /// <summary>
        /// Re-entrancy guard: a call made while a sync is running returns at once instead of
        /// starting a second pass.
        /// </summary>
        bool isSyncingWithSim;
        /// <summary>
        /// Does nothing unless the SIM is unlocked. It first clears the on-SIM flag of every known
        /// message, then walks the SIM's list. Matched messages take their flag from the SIM entry.
        /// Unknown entries become new SMSObjects with one receiver bound to the phone book, and are
        /// added to memory and to disk. At the end it refreshes the full flag, the visible list and
        /// the new-message count.
        /// </summary>
        private void SyncronizeComponent()
        {
            if (isSyncingWithSim)
            {
                return;
            }

            // Cleared on both the normal path and the exception path, so a failed sync does not
            // block later ones.
            isSyncingWithSim = true;

            try
            {
                if (Device.SimLockState == LockType.UNLOCKED)
                {
                    // Because every flag is reset first, a message no longer present on the SIM
                    // ends with IsSMSSavedOnSIM false unless a matching SIM entry below sets it
                    // again.
                    IEnumerable<SMSObject> msgs = SMSs.Where(s => s.IsSMSSavedOnSIM);
                    foreach (var sms in msgs)
                    {
                        sms.IsSMSSavedOnSIM = false;
                        UpdateSms(sms);
                    }

                    SMSObject newSms;
                    SMSReciverObject newReciever;

                    int errorCode = 0;
                    // errorCode is passed by reference and shared by all the SIM calls in this
                    // method.
                    List<SMSContent> smsSims = Device.Interface.GetSMSList(ref errorCode);
                    foreach (SMSContent smsSim in smsSims)
                    {
                        // Matches against the master list through SMSObject.IsMessageStoredOnSim;
                        // when several messages qualify, the first one is used.
                        newSms = Find(smsSim);
                        if (newSms != null)
                        {
                            newSms.IsSMSSavedOnSIM = smsSim.isOnSIM;
                            UpdateSms(newSms);
                        }
                        else
                        {
                            newSms = ModelObjectFactory.Create<SMSObject>();
                            newSms.Init(smsSim);
                            newReciever = ModelObjectFactory.Create<SMSReciverObject>();
                            newReciever.PhoneNumber = smsSim.phoneNumber;
                            newReciever.PhoneBookPost = PhoneBook.GetPost(smsSim.phoneNumber);
                            newSms.Recivers.TheRecivers.Add(newReciever);
                            // Added to memory first (AddSMS skips an object already in the list),
                            // then inserted into the disk store as a new record.
                            AddSMS(newSms);

                            InsertSms(newSms);
                        }

                        // The condition reduces to "not on the SIM, or pending". Such entries are
                        // deleted from the SIM, and the message then lives only in the local store
                        // with SIMIndex 0. For example, an entry with isOnSIM true and status
                        // SMSSTATUS_SENT stays on the SIM, while one with SMSSTATUS_SMSC_PENDING
                        // is removed from it.
                        if ((!smsSim.isOnSIM) || (smsSim.isOnSIM && smsSim.smsStatus == SMSStatus.SMSSTATUS_SMSC_PENDING))
                        {
                            Device.Interface.DeleteSMS(smsSim.index, ref errorCode); //Remove the SMS from SIM
                            newSms.IsSMSSavedOnSIM = false;
                            newSms.SIMIndex = 0;
                            UpdateSms(newSms);
                        }
                    }

                    SMSStorageStatus smsStorageStatus = Device.Interface.GetSMSStorageStatus(ref errorCode);
                    m_isSimStorageFull = smsStorageStatus.simFull;

                    // UserState stores the tab selections as ints, which are cast to the tab
                    // enums; UpdateLists ignores every tab except the messaging tab.
                    UpdateLists((SMSGuiTabs)UserState.SelectedTab, (SMSMessageTabs)UserState.SelectedMessageTab);
                    UpdateCounters(SMSStatus.SMSSTATUS_SMSC_PENDING);
                }
            }
            catch (Exception error)
            {
                // Logs the exception and releases the guard, then rethrows to the caller.
                MbmFramework.Debug.LogException(error, "Crash");
                isSyncingWithSim = false;
                throw error;
            }

            isSyncingWithSim = false;
        }

        #endregion

        public override void Dispose()
        {
        }

        #region Public member functions

        /// <summary>
        /// Writes the message to the disk store and refreshes search, so search results reflect the
        /// change; the in-memory list is not touched.
        /// </summary>
        public void UpdateSms(SMSObject sms)
        {
            SmsListOnDisk.UpdateSms(sms);
            Search.Refresh();
        }

        /// <summary>
        /// Removes only the disk record; callers remove the object from SMSs themselves.
        /// </summary>
        public void DeleteSms(SMSObject sms)
        {
            SmsListOnDisk.DeleteSms(sms);
        }

        /// <summary>
        /// Adds a new record to the disk store, used for messages not yet stored there, such as
        /// ones first seen on the SIM.
        /// </summary>
        public void InsertSms(SMSObject sms)
        {
            SmsListOnDisk.InsertSms(sms);
        }

        /// <summary>
        /// Maps the selected message tab to its folder and applies that folder as the filter. Only
        /// the messaging tab has an effect, and a message tab not listed below leaves the filter
        /// unchanged.
        /// </summary>
        public void UpdateLists(SMSGuiTabs guiTab, SMSMessageTabs messTab)
        {
            if (guiTab != SMSGuiTabs.MESSAGINGTAB)
            {
                return;
            }

            switch (messTab)
            {

                case SMSMessageTabs.MESSAGES_RECEIVED:
                    UpdateFilter(SMSGuiStatus.SMSGUI_INBOX);
                    break;

                case SMSMessageTabs.MESSAGES_DRAFTS:
                    UpdateFilter(SMSGuiStatus.SMSGUI_DRAFTS);
                    break;

                case SMSMessageTabs.MESSAGES_UNSENT:
                    UpdateFilter(SMSGuiStatus.SMSGUI_OUTBOX);
                    break;

                case SMSMessageTabs.MESSAGES_SENT:
                    UpdateFilter(SMSGuiStatus.SMSGUI_SENT);
                    break;

                case SMSMessageTabs.MESSAGES_TRASH:
                    UpdateFilter(SMSGuiStatus.SMSGUI_OUTBOX_DEL);
                    break;

            }
        }

        /// <summary>
        /// Stores the folder and notifies the view; FilteredMessages is recomputed on its next
        /// read.
        /// </summary>
        public void UpdateFilter(SMSGuiStatus currentFolder)
        {
            m_SelectedFolder = currentFolder;

            FirePropertyChanged("FilteredMessages");
            FirePropertyChanged("IsTrashFolderActive");
        }

        /// <summary>
        /// Looks up each receiver's contact again from its phone number, so contacts added or
        /// changed since loading are picked up.
        /// </summary>
        public void BindPhoneBookToSMS()
        {
            foreach (SMSObject sms in m_smsList)
            {
                foreach (SMSReciverObject reciver in sms.Recivers.TheRecivers)
                {
                    reciver.PhoneBookPost = PhoneBook.GetPost(reciver.PhoneNumber);
                }
            }
        }

        /// <summary>
        /// Duplicates are skipped through List.Contains, which uses SMSObject's equality.
        /// </summary>
        public void AddSMS(SMSObject p_newSMS)
        {
            if (!m_smsList.Contains(p_newSMS))
            {
                m_smsList.Add(p_newSMS);
            }
        }

        /// <summary>
        /// Returns a message only when exactly one message has a receiver with this message
        /// reference and asks for a delivery report. Zero or several matches both give null, so an
        /// ambiguous reference is never resolved.
        /// </summary>
        public SMSObject Find(int messageReference)
        {
            var list = from s in m_smsList
                       where s.Recivers.GetReciverByMessageRefernece(messageReference) != null && s.IsDeliveryReportRequested
                       select s;
            if (list.Count() == 1)
            {
                return list.First();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Unlike the reference overload, several matches are allowed and the first in list order
        /// is returned; no match gives null.
        /// </summary>
        public SMSObject Find(SMSContent smsContent)
        {
            var list = from s in m_smsList
                       where s.IsMessageStoredOnSim(smsContent)
                       select s;
            if (list.Count() < 1)
            {
                return null;
            }
            else
            {
                return list.First();
            }
        }

        /// <summary>
        /// Orders the query by SortOrder. The two Email orders sort by the first receiver's contact
        /// name, fall back to its phone number when it has no contact, and use an empty string when
        /// there is no receiver. EmailFromLatest sorts ascending and EmailFromOldest descending.
        /// Any other value leaves the list order as it is.
        /// </summary>
        private IEnumerable<SMSObject> sortSmsList(IEnumerable<SMSObject> res)
        {
            switch (this.SortOrder)
            {
                case Calvalin.Mbm.Enums.SmsSortOrder.EarliestFirstMessage:
                    return res.OrderBy(p => p.DateTime);
                case Calvalin.Mbm.Enums.SmsSortOrder.LatestFirstMessage:
                    return res.OrderByDescending(p => p.DateTime);
                case SmsSortOrder.EmailFromLatest:
                    return res.OrderBy(p => p.Recivers.GetFirst() != null ? (p.Recivers.GetFirst().PhoneBookPost != null ? p.Recivers.GetFirst().PhoneBookPost.Name : p.Recivers.GetFirst().PhoneNumber) : "");
                case SmsSortOrder.EmailFromOldest:
                    return res.OrderByDescending(p => p.Recivers.GetFirst() != null ? (p.Recivers.GetFirst().PhoneBookPost != null ? p.Recivers.GetFirst().PhoneBookPost.Name : p.Recivers.GetFirst().PhoneNumber) : "");
                default:
                    return res;
            }
        }

        /// <summary>
        /// Applies the same folder filter as FilteredMessages, but unsorted and for any folder;
        /// used to tell whether a selection covers a whole tab.
        /// </summary>
        public List<SMSObject> GetFilteredList(SMSGuiStatus sMSGuiStatus)
        {
            var res = from sms in m_smsList
                      where sms.Status == sMSGuiStatus
                      select sms;
            return res.ToList();
        }

        /// <summary>
        /// Recounts pending inbox messages over the full list and always notifies, whichever folder
        /// is selected.
        /// </summary>
        public void UpdateCounters()
        {
            NbrOfNewSMS = SMSs.Count(p => p.SMSStatus == SMSStatus.SMSSTATUS_SMSC_PENDING && p.Status == SMSGuiStatus.SMSGUI_INBOX);
            FirePropertyChanged("NbrOfNewSMS");
        }

        /// <summary>
        /// Only the pending status triggers a recount, and then it matches the parameterless
        /// overload; any other status does nothing.
        /// </summary>
        public void UpdateCounters(SMSStatus smsStatus)
        {
            if (smsStatus == SMSStatus.SMSSTATUS_SMSC_PENDING)
            {
                NbrOfNewSMS = SMSs.Count(p => p.SMSStatus == SMSStatus.SMSSTATUS_SMSC_PENDING && p.Status == SMSGuiStatus.SMSGUI_INBOX);
                FirePropertyChanged("NbrOfNewSMS");
            }
        }
        #endregion

        /// <summary>
        /// Commands from this component are always executable.
        /// </summary>
        protected override bool mCanExecute
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Dispatches command strings to their handlers; unknown strings are ignored.
        /// </summary>
        protected override void HandleCommandExecute(string message)
        {
            switch (message)
            {
                case "DeleteOpenSms":
                    CommandDeleteOpenSms();
                    break;
                case "CloseOpenSms":
                    CommandCloseOpenSms();
                    break;
            }
        }

        #region Private member functions

        /// <summary>
        /// Get the sms list saved on disk
        /// </summary>
        /// <returns></returns>
        internal List<SMSObject> GetSmsOnDisk()
        {
            return SmsListOnDisk.GetSmsOnDisk();
        }

        #region Import of data from WM5

        /// <summary>
        /// Runs only while the configuration says the WM5 sync has not been done. The import is
        /// marked done whenever the file exists, even if deserialising it then fails, and a missing
        /// file leaves the import pending for a later start.
        /// </summary>
        private void ImportDataFromWm5()
        {
            if (Configuration.Wm5SmsPhoneBookSync == false)
            {
                bool imported = false;

                if (File.Exists(MbmFramework.FileSystem.NorviraMessageStorePath))
                {
                    MbmFramework.Debug.Log(Severity.INFO, "Importing WM5 SMS: {0}", MbmFramework.FileSystem.NorviraMessageStorePath);
                    ImportNorviraSms();
                    imported = true;
                }

                if (imported)
                {
                    Configuration.UpdateWm5MessageListSync(true);
                }
            }
        }


        /// <summary>
        /// A null result means deserialisation failed and was already logged, so nothing is
        /// imported.
        /// </summary>
        private void ImportNorviraSms()
        {
            MessageCenter norviraSmsTempList = DeserializeNorviraSmsList();
            if (norviraSmsTempList == null)
            {
                return;
            }

            AddSmsToSmsList(norviraSmsTempList);

        }

        /// <summary>
        /// Logs the counts only when all three lists are present. Received messages go to the inbox
        /// as unread, outbox messages go to the outbox as ready for the service centre, and sent
        /// messages go to the sent folder. The counter is refreshed once at the end.
        /// </summary>
        void AddSmsToSmsList(MessageCenter norviraSmsList)
        {
            if (norviraSmsList.ReceivedList != null && norviraSmsList.OutboxList != null && norviraSmsList.SentList != null)
            {
                MbmFramework.Debug.Log(Severity.INFO, "Number of WM5 SMS to import. Received: {0}, Outbox: {1}, Sent: {2}",
                    norviraSmsList.ReceivedList.Count, norviraSmsList.OutboxList.Count, norviraSmsList.SentList.Count);
            }

            foreach (TextMessage msg in norviraSmsList.ReceivedList)
            {
                AddNorviraSms(msg, SMSStatus.SMSSTATUS_SMSC_UNREAD, SMSGuiStatus.SMSGUI_INBOX);
            }

            foreach (TextMessage msg in norviraSmsList.OutboxList)
            {
                AddNorviraSms(msg, SMSStatus.SMSSTATUS_SERVICECENTRE_READY, SMSGuiStatus.SMSGUI_OUTBOX);
            }

            foreach (TextMessage msg in norviraSmsList.SentList)
            {
                AddNorviraSms(msg, SMSStatus.SMSSTATUS_SENT, SMSGuiStatus.SMSGUI_SENT);
            }

            UpdateCounters(SMSStatus.SMSSTATUS_SMSC_PENDING);
        }


        /// <summary>
        /// Builds one SMSObject with a single receiver for the message's address, bound to its
        /// phone book contact, copies the date and text, and adds it to memory. It is saved through
        /// UpdateSms rather than InsertSms; if saving fails, the failure is logged and the message
        /// stays in memory only.
        /// </summary>
        void AddNorviraSms(TextMessage msg, SMSStatus status, SMSGuiStatus guiStatus)
        {
            PhoneBookPostObject pbo = PhoneBook.GetPost(msg.Address);
            SMSObject sms = ModelObjectFactory.Create<SMSObject>();
            SMSReciverObject reciver = ModelObjectFactory.Create<SMSReciverObject>();
            reciver.PhoneNumber = msg.Address;
            reciver.SMSStatus = status;
            reciver.PhoneBookPost = pbo;
            sms.Recivers.TheRecivers.Add(reciver);
            sms.Status = guiStatus;
            sms.DateTime = msg.DateTime;
            sms.Text = msg.Text;
            AddSMS(sms);
            try
            {
                UpdateSms(sms);
            }
            catch (Exception error)
            {
                MbmFramework.Debug.LogException(error, "Could not save WM5 SMS  on disc. Phonenumber: {0}, Text: {1}", msg.Address, msg.Text);
            }
        }


        /// <summary>
        /// Opens the file read-only with shared reads and deserialises it with a binder that maps
        /// the stored type names onto types in the executing assembly. An exception during
        /// deserialisation is logged and null is returned. The stream is closed in every case once
        /// it has been opened.
        /// </summary>
        private MessageCenter DeserializeNorviraSmsList()
        {
            MessageCenter smsList = null;

            var fileStream = new FileStream(MbmFramework.FileSystem.NorviraMessageStorePath, FileMode.Open, FileAccess.Read, FileShare.Read);
            try
            {
                var bf = new BinaryFormatter();
                bf.Binder = new OverrideSerializationBinder();
                smsList = (MessageCenter)bf.Deserialize(fileStream);
            }
            catch (SerializationException error)
            {
                MbmFramework.Debug.LogException(error, "Could not deserialize  WM5 SMS message list: {0}", MbmFramework.FileSystem.NorviraMessageStorePath);
            }
            catch (Exception error)
            {
                MbmFramework.Debug.LogException(error, "Could not deserialize  WM5 SMS message list: {0}", MbmFramework.FileSystem.NorviraMessageStorePath);
            }
            finally
            {
                fileStream.Close();
            }

            return smsList;
        }

        #endregion

        /// <summary>
        /// Adds the attached contact to the in-memory phone book, records whether saving it to the
        /// phone book succeeded, marks the message unread and writes it to disk.
        /// </summary>
        public void SaveVCard(SMSObject sms)
        {
            PhoneBook.ThePhoneBook.Add(sms.VCardContact);
            sms.IsVCardSavedToPhoneBook = PhoneBook.SavePostToPhoneBook(sms.VCardContact);
            sms.SMSStatus = SMSStatus.SMSSTATUS_SMSC_UNREAD;
            UpdateSms(sms);
        }

        /// <summary>
        /// Runs on a new thread, with IsProcessing set while it works. A message saved on the SIM
        /// is deleted from it, and keeps its flag if the delete returns a nonzero code. An unsaved
        /// message is saved unless the SIM is known to be full. Afterwards the storage status is
        /// always read again, the memory text is set and the message is written to disk.
        /// </summary>
        public void ToggleSimStoredClick(SMSObject sms)
        {
            MbmFramework.Thread.ExecuteOnNewThread("ProcessToggleSimStored", delegate() 
            {
                sms.IsProcessing = true;

                int errorCode = 0;

                if (sms.IsSMSSavedOnSIM)
                {
                    Device.Interface.DeleteSMS(sms.SIMIndex, ref errorCode);
                    sms.IsSMSSavedOnSIM = (errorCode == 0) ? false : true;
                    if (!sms.IsSMSSavedOnSIM)
                    {
                        sms.SIMIndex = 0;
                    }
                }
                else if (!m_isSimStorageFull)
                {
                    // The returned index is assigned even when the save fails; only
                    // IsSMSSavedOnSIM tells whether it is valid.
                    sms.SIMIndex = Device.Interface.SaveSMS(sms.SMSContent, ref errorCode);
                    sms.IsSMSSavedOnSIM = (errorCode == 0);
                    if (errorCode != 0)
                    {
                        // Only code 2203 produces a message to the user; any other nonzero code
                        // leaves the message unsaved without a dialog.
                        switch (errorCode)
                        {
                            case 2203:
                                MbmPresentation.UserMessage.Show(Message.SimSmsStorageIsFull, Message.Information, MbmMessageBoxButton.OK, MbmMessageBoxImage.Information);
                                break;
                        }
                    }
                }
                else
                {
                    MbmPresentation.UserMessage.Show(Message.SimSmsStorageIsFull, Message.Information, MbmMessageBoxButton.OK, MbmMessageBoxImage.Error);
                }

                {
                    SMSStorageStatus storageStatus = Device.Interface.GetSMSStorageStatus(ref errorCode);
                    m_isSimStorageFull = storageStatus.simFull;
                    // Formatted as count over space: nbrOfSMSOnSIM 12 and spaceOnSIM 50 give
                    // "12/50".
                    Configuration.SMSMemoryLeft = String.Format("{0}/{1}", storageStatus.nbrOfSMSOnSIM, storageStatus.spaceOnSIM);

                    UpdateSms(sms);
                }

                sms.IsProcessing = false;
            });
        }

        /// <summary>
        /// Reloads the master list from the disk store through updateSmsList.
        /// </summary>
        public void UpdateSmsDataBasePath()
        {
            updateSmsList();
        }

        /// <summary>
        /// Re-populates the SMS list from the file system
        /// </summary>
        private void updateSmsList()
        {
            // The list is cleared and refilled in place, not replaced. Afterwards the inbox filter
            // and the received tab are selected, whatever was chosen before.
            List<SMSObject> smsOnDisk = GetSmsOnDisk();
            SMSs.Clear();

            foreach (SMSObject sms in smsOnDisk)
            {
                SMSs.Add(sms);
            }

            UpdateCounters();
            UpdateFilter(SMSGuiStatus.SMSGUI_INBOX);
            UserState.SelectedMessageTab = (int)SMSMessageTabs.MESSAGES_RECEIVED;
        }


        /// <summary>
        /// Delete the selected sms
        /// </summary>
        public void DeleteSMS()
        {
            // Works on UserState.SMSToShow and returns when there is none. A message already in
            // the trash is removed permanently, after a confirmation when a reply request is still
            // unanswered; any other message is moved to the trash. In both cases a SIM copy is
            // deleted and the SIM memory text refreshed.
            if (UserState.SMSToShow == null)
            {
                return;
            }
            UserState.SMSToShow.IsProcessing = true;
            if (UserState.SMSToShow.Status == SMSGuiStatus.SMSGUI_OUTBOX_DEL)
            {
                //Delete permanently from database               
                if (UserState.SMSToShow != null && UserState.SMSToShow.IsReplyRequested 
                                            && !UserState.SMSToShow.HasReplied)
                {
                    var result = MbmPresentation.UserMessage.Show(
                        MbmPresentation.MbmMessage.MessagingMessage.MessageBoxReplyRequestDeleteText,
                        MbmPresentation.MbmMessage.MessagingMessage.MessageBoxReplyRequestHeading,
                        MbmMessageBoxButton.OKCancel,
                        MbmMessageBoxImage.Question);

                    // Cancelling clears the processing flag and leaves the message as it was.
                    if (result != MbmDialogResult.OK)
                    {
                        UserState.SMSToShow.IsProcessing = false;
                        return;
                    }
                }
                
                // The message is removed from memory and disk first, then from the SIM using its
                // still-set SIMIndex; SMSToShow is cleared only at the end because every step
                // above reads it.
                SMSs.Remove(UserState.SMSToShow);           // Remove the sms to show from the List of smss
                DeleteSms(UserState.SMSToShow);             // Call the Database to remove the sms from the database

                if (UserState.SMSToShow.IsSMSSavedOnSIM)      // if the message is saved on the sim we remove the sms from the sim
                {
                    int errorCode = 0;
                    Device.Interface.DeleteSMS(UserState.SMSToShow.SIMIndex, ref errorCode);
                    SMSStorageStatus storageStatus = Device.Interface.GetSMSStorageStatus(ref errorCode);
                    Configuration.SMSMemoryLeft = String.Format("{0}/{1}", storageStatus.nbrOfSMSOnSIM, storageStatus.spaceOnSIM);
                }

                UpdateLists((SMSGuiTabs)UserState.SelectedTab, (SMSMessageTabs)UserState.SelectedMessageTab);
                UserState.SMSToShow.IsProcessing = false;
                UserState.SMSToShow = null;
                UserState.ShowSingleSms = false;
                FirePropertyChanged("ShowSingleSms");

            }
            else
            {
                // Moving to the trash only changes the folder status and saves it; the disk record
                // remains.
                UserState.SMSToShow.Status = SMSGuiStatus.SMSGUI_OUTBOX_DEL;
                UpdateSms(UserState.SMSToShow);
                if (UserState.SMSToShow.IsSMSSavedOnSIM)
                {
                    int errorCode = 0;
                    Device.Interface.DeleteSMS(UserState.SMSToShow.SIMIndex, ref errorCode);
                    SMSStorageStatus storageStatus = Device.Interface.GetSMSStorageStatus(ref errorCode);
                    Configuration.SMSMemoryLeft = String.Format("{0}/{1}", storageStatus.nbrOfSMSOnSIM, storageStatus.spaceOnSIM);
                    if (errorCode == 0)
                    {
                        UserState.SMSToShow.IsSMSSavedOnSIM = false;

                    }

                    if (!UserState.SMSToShow.IsSMSSavedOnSIM)
                    {
                        UserState.SMSToShow.SIMIndex = 0;
                    }
                }

                FirePropertyChanged("SMSToShow");
                UpdateLists((SMSGuiTabs)UserState.SelectedTab, (SMSMessageTabs)UserState.SelectedMessageTab);
                UserState.SMSToShow.IsProcessing = false;
            }

            UpdateCounters();
        }

        /// <summary>
        /// Delete the selected smss from execute delete command in smsgui
        /// </summary>
        public void DeleteMultipleSMS(IList list, bool movedToTrash)
        {
            // Returns at once for a null or empty list. It first picks an action from
            // movedToTrash, the selected tabs and whether any message awaits a reply. It then
            // picks a confirmation text for that action and the size of the selection. Finally it
            // either deletes permanently or moves to the trash.
            if (list == null || list.Count == 0)
            {
                return;
            }

            SmsDeleteActions action;
            SMSMessageTabs messageTab = (SMSMessageTabs)UserState.SelectedMessageTab;
            SMSGuiStatus status = SMSGuiStatus.SMSGUI_INBOX;
            MbmMessageBoxImage img = MbmMessageBoxImage.Warning;

            bool isSingleSmsSelected = list.Count == 1;
            bool isMultipleSmsSelected = list.Count > 1;
            bool isAllSmsInTabSelected = false;

            string question = String.Empty;
            string heading = String.Empty;
            bool showMessageBox = false;
            bool hasReplyRequested = false;

            // One message with an unanswered reply request is enough to switch to the
            // reply-request actions.
            foreach (SMSObject sms in list)
            {
                if (sms.IsReplyRequested && !sms.HasReplied)
                {
                    hasReplyRequested = true;
                    break;
                }
            }

            // Examples: movedToTrash false with no pending reply gives DeletePermanently;
            // movedToTrash true from the inbox with a pending reply gives MoveToTrashRequestReply;
            // movedToTrash true with the trash message tab open gives DeletePermanently.
            if (UserState.SelectedTab != (int)SMSMessageTabs.MESSAGES_TRASH)
            {
                // DeletePermannentlyRequestReply - Case 2
                if (!movedToTrash && hasReplyRequested == true)
                    action = SmsDeleteActions.DeletePermanentlyRequestReply;
                // DeletePermanently - Case 2 and Case 3
                else if (!movedToTrash && !hasReplyRequested)
                    action = SmsDeleteActions.DeletePermanently;
                // MoveToTrash - Case 1.
                else if (messageTab != SMSMessageTabs.MESSAGES_TRASH && !hasReplyRequested)
                    action = SmsDeleteActions.MoveToTrash;
                // MoveToTrashRequestReply - Case 4 and Case 5
                else if (messageTab != SMSMessageTabs.MESSAGES_TRASH && hasReplyRequested == true)
                    action = SmsDeleteActions.MoveToTrashRequestReply;
                // DeletePermannently - Case 6
                else if (messageTab == SMSMessageTabs.MESSAGES_TRASH)
                    action = SmsDeleteActions.DeletePermanently;
                else
                    return;

                switch (messageTab)
                {
                    case SMSMessageTabs.MESSAGES_RECEIVED:
                        status = SMSGuiStatus.SMSGUI_INBOX;
                        break;

                    case SMSMessageTabs.MESSAGES_DRAFTS:
                        status = SMSGuiStatus.SMSGUI_DRAFTS;
                        break;

                    case SMSMessageTabs.MESSAGES_UNSENT:
                        status = SMSGuiStatus.SMSGUI_OUTBOX;
                        break;

                    case SMSMessageTabs.MESSAGES_SENT:
                        status = SMSGuiStatus.SMSGUI_SENT;
                        break;

                    case SMSMessageTabs.MESSAGES_TRASH:
                        status = SMSGuiStatus.SMSGUI_OUTBOX_DEL;
                        break;
                }
                // Compares the selection size with the full folder size, so selecting every
                // message in the tab gets the delete-all wording.
                isAllSmsInTabSelected = list.Count == GetFilteredList(status).Count;
            }
            else
            {
                // MoveToTrashRequestReply Case 8
                if (hasReplyRequested == true)
                    action = SmsDeleteActions.MoveToTrashRequestReply;
                // MoveToTrash Case 7
                else
                    action = SmsDeleteActions.MoveToTrash;
            }
            // MoveToTrash shows no dialog, and the other actions set a question and heading. In
            // the reply cases a single selection gets the single-message text. For
            // DeletePermanently the whole-tab text comes first, so one selected message that is
            // also the only one in its tab gets the delete-all wording.
            switch (action)
            {
                #region Delete from database and move to trash (if required send delete message cmd to sim also)

                case SmsDeleteActions.DeletePermanentlyRequestReply:

                    if (isSingleSmsSelected)
                    {
                        heading = Message.MessageBoxReplyRequestHeading;
                        question = Message.MessageBoxReplyRequestMoveText;
                    }
                    else if (isMultipleSmsSelected || isAllSmsInTabSelected)
                    {
                        heading = Message.MessageBoxReplyRequestHeading;
                        question = Message.MessageBoxReplyRequestDeleteSeveralText;
                    }
                    img = MbmMessageBoxImage.Question;
                    showMessageBox = true;
                    break;
                case SmsDeleteActions.MoveToTrashRequestReply:

                    if (isSingleSmsSelected)
                    {
                        heading = Message.MessageBoxReplyRequestHeading;
                        question = Message.MessageBoxReplyRequestMoveText;
                    }
                    else if (isMultipleSmsSelected || isAllSmsInTabSelected)
                    {
                        heading = Message.MessageBoxReplyRequestHeading;
                        question = Message.MessageBoxReplyRequestMoveSeveralText;
                    }
                    img = MbmMessageBoxImage.Question;
                    showMessageBox = true;
                    break;
                case SmsDeleteActions.DeletePermanently:

                    if (isAllSmsInTabSelected)
                    {
                        question = Message.DeleteAllSmsQuestion;
                        heading = Message.DeleteAllMessages;
                    }
                    else if (isSingleSmsSelected)
                    {
                        question = Message.DeleteSmsQuestion;
                        heading = Message.DeleteMessage;
                    }
                    else if (isMultipleSmsSelected)
                    {
                        question = Message.DeleteMultipleSmsQuestion;
                        heading = Message.DeleteMessages;
                    }
                    showMessageBox = true;
                    break;
                case SmsDeleteActions.MoveToTrash:
                    showMessageBox = false;
                    break;
                #endregion
            }

            if (showMessageBox)
            {
                // Any answer other than Yes cancels the whole operation and nothing is changed.
                MbmDialogResult result = MbmPresentation.UserMessage.Show(question, heading, MbmMessageBoxButton.YesNo, img, 400, 150);

                if (result != MbmDialogResult.Yes)
                {
                    return;
                }
                
                // Permanent removal happens when no reply is pending or the trash tab is open.
                // Otherwise a confirmed reply-request action moves the selection to the trash
                // instead; for example, DeletePermanentlyRequestReply outside the trash ends in
                // MoveSmsToTrash after Yes.
                if (!hasReplyRequested || messageTab == SMSMessageTabs.MESSAGES_TRASH)
                {
                    int errorCode = 0;
                    SMSObject tempsms;
                                        
                    // Items that are not SMSObjects are skipped. Each message is removed from
                    // memory, from disk and, when saved there, from the SIM; the memory text and
                    // lists are refreshed once after the loop.
                    foreach (object sms in list)
                    {
                        tempsms = sms as SMSObject;
                        if (tempsms != null)
                        {
                            SMSs.Remove(tempsms);
                            DeleteSms(tempsms);
                            if (tempsms.IsSMSSavedOnSIM)
                            {
                                Device.Interface.DeleteSMS(tempsms.SIMIndex, ref errorCode);
                            }

                        }
                    }

                    SMSStorageStatus storageStatus = Device.Interface.GetSMSStorageStatus(ref errorCode);
                    Configuration.SMSMemoryLeft = String.Format("{0}/{1}", storageStatus.nbrOfSMSOnSIM, storageStatus.spaceOnSIM);
                    UpdateLists((SMSGuiTabs)UserState.SelectedTab, (SMSMessageTabs)UserState.SelectedMessageTab);
                }
                else
                {
                    MoveSmsToTrash(list);
                }
            }
           else
            {
                MoveSmsToTrash(list);
            }
            UpdateCounters();

         }

        /// <summary>
        /// Recovers the selected smss from execute recover
        /// </summary>
        /// <param name="list">the list with the selected SMSs</param>
        public void RecoverFromTrash(IList list)
        {
            
            // Accepts search results wrapping an SMSObject as well as plain SMSObjects. The exact
            // type comparison means subclasses of either type are skipped. Only trash messages are
            // restored, to the folder implied by their SMSStatus. Any other status leaves the
            // message in the trash, but it is still saved.
            if(list == null || list.Count == 0)
            {
                return;
            }
            SMSObject sms;
            foreach(object item in list)
            {
                sms = null;
                if (typeof(SearchResultObject) == item.GetType())
                {
                    sms = ((SearchResultObject)item).Value as SMSObject;
                }
                else if (typeof(SMSObject) == item.GetType())
                {
                    sms = item as SMSObject;
                }

                if (sms != null && sms.Status == SMSGuiStatus.SMSGUI_OUTBOX_DEL)
                {

                    switch (sms.SMSStatus)
                    {
                        case SMSStatus.SMSSTATUS_SMSC_UNREAD:
                            sms.Status = SMSGuiStatus.SMSGUI_INBOX;
                            break;
                        case SMSStatus.SMSSTATUS_SMSC_PENDING:
                            sms.Status = SMSGuiStatus.SMSGUI_INBOX;
                            break;
                        case SMSStatus.SMSSTATUS_SENT:
                            sms.Status = SMSGuiStatus.SMSGUI_SENT;
                            break;
                        case SMSStatus.SMSSTATUS_SERVICECENTRE_READY:
                            sms.Status = SMSGuiStatus.SMSGUI_OUTBOX;
                            break;
                        case SMSStatus.SMSSTATUS_DRAFT:
                            sms.Status = SMSGuiStatus.SMSGUI_DRAFTS;
                            break;
                    }

                    UpdateSms(sms);
                }
            }

            UpdateLists((SMSGuiTabs)UserState.SelectedTab, (SMSMessageTabs)UserState.SelectedMessageTab);
            UpdateCounters();

            // Search is refreshed once more after the whole batch, in addition to the refresh
            // inside each UpdateSms.
            Search.Refresh();
        }


        /// <summary>
        /// Stores the full flag from the event, warns the user only when the SIM is full, and
        /// always updates the memory text.
        /// </summary>
        private void OnSMSMemoryFullEvent(object sender, Calvalin.MBM.SMSMemoryFullEventArgs e)
        {
            m_isSimStorageFull = e.StorageStatus.simFull;

            if (m_isSimStorageFull)
            {
                MbmPresentation.UserMessage.Show(Message.MessageBoxOutOfMemoryText, Message.MessageBoxOutOfMemoryHeader, MbmMessageBoxButton.OK, MbmMessageBoxImage.Error);
            }

            Configuration.SMSMemoryLeft = String.Format("{0}/{1}", e.StorageStatus.nbrOfSMSOnSIM, e.StorageStatus.spaceOnSIM);
        }

        public void CommandCloseOpenSms()
        {
            UserState.CloseSMS();
        }

        /// <summary>
        /// Deletes or trashes the open message through DeleteSMS, then closes its view.
        /// </summary>
        public void CommandDeleteOpenSms()
        {
            DeleteSMS();
            UserState.CloseSMS();
        }

        /// <summary>
        /// Wraps one message in a list to reuse the batch recovery, then closes the open view.
        /// </summary>
        public void RecoverSmsFromTrash(SMSObject sms)
        {
            IList list = new List<SMSObject>();
            list.Add(sms);
            RecoverFromTrash(list);
            UserState.CloseSMS();
        }

        /// <summary>
        /// Uses the batch path with movedToTrash true, so from a non-trash message tab no
        /// confirmation appears unless the message awaits a reply.
        /// </summary>
        public void MoveSmsToTrash(SMSObject sms)
        {
            IList list = new List<SMSObject>();
            list.Add(sms);
            DeleteMultipleSMS(list, true);
            UserState.CloseSMS();
        }
        
        /// <summary>
        /// For each SMSObject, deletes any SIM copy and clears the flag and index only when the
        /// delete returns 0, then sets the trash status and saves the message. The storage text and
        /// lists are refreshed once at the end.
        /// </summary>
        private void MoveSmsToTrash(IList list)
        {
            int errorCode = 0;
            SMSObject tempsms;
            foreach (object sms in list)
            {
                tempsms = sms as SMSObject;
                if (tempsms != null)
                {
                    if (tempsms.IsSMSSavedOnSIM)
                    {
                        Device.Interface.DeleteSMS(tempsms.SIMIndex, ref errorCode);
                        if (errorCode == 0)
                        {
                            tempsms.IsSMSSavedOnSIM = false;
                        }

                        if (!tempsms.IsSMSSavedOnSIM)
                        {
                            tempsms.SIMIndex = 0;
                        }
                    }
                    tempsms.Status = SMSGuiStatus.SMSGUI_OUTBOX_DEL;
                    UpdateSms(tempsms);
                }
            }
            SMSStorageStatus storageStatus = Device.Interface.GetSMSStorageStatus(ref errorCode);
            Configuration.SMSMemoryLeft = String.Format("{0}/{1}", storageStatus.nbrOfSMSOnSIM, storageStatus.spaceOnSIM);
            UpdateLists((SMSGuiTabs)UserState.SelectedTab, (SMSMessageTabs)UserState.SelectedMessageTab);
        }
        
        /// <summary>
        /// Saves the message, then notifies the MbmService process with the number, text and ID
        /// through an inter-process event, but only when that process is running.
        /// </summary>
        public void AcknowledgeSMS(SMSObject sms)
        {
            SmsListOnDisk.UpdateSms(sms);

            if (MbmFramework.Process.IsProcessAlreadyStarted(MbmProcesses.MbmService))
            {
                InterProcessEvent.TriggerSynchronizeSMSNotification(sms.SMSContent.phoneNumber, sms.SMSContent.text, sms.ID);
            }
        }


        #endregion


        /// <summary>
        /// Maps stored type names to types in the executing assembly, ignoring the assembly name
        /// recorded in the stream. MessageCenter names map to the legacy MessageCenter. Generic
        /// List names are rebuilt with the legacy TextMessage element type and resolved directly.
        /// TextMessage, MessageType and MessageFormat names get their namespace replaced. Any other
        /// name is looked up unchanged in the executing assembly.
        /// </summary>
        sealed class OverrideSerializationBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type reflectedType = null;

                assemblyName = Assembly.GetExecutingAssembly().FullName;

                if (typeName.Contains("MessageCenter"))
                {
                    typeName = "Calvalin.Mbm.Legacy.MessageCenter";
                }
                else if (typeName.Contains("System.Collections.Generic.List"))
                {
                    StringBuilder type = new StringBuilder();
                    // Keeps the generic prefix up to the stored element type name, appends the new
                    // element name and the executing assembly, and closes the brackets of the
                    // generic argument; a List name without that element name makes IndexOf return
                    // -1 and Substring throw.
                    type.Append(typeName.Substring(0, typeName.IndexOf("Gardetix.MobileComputing.Pcsw.Card.TextMessage")));
                    type.Append("Calvalin.Mbm.Legacy.TextMessage");
                    type.Replace("Gardetix.MobileComputing.Pcsw.Card.TextMessage", "Logic.Legacy.TextMessage");
                    type.Append(", ");
                    type.Append(assemblyName);
                    type.Append("]]");
                    typeName = type.ToString();
                    reflectedType = Type.GetType(typeName);
                }
                else if (typeName.Contains("Gardetix.MobileComputing.Pcsw.Card.TextMessage"))
                {
                    typeName = typeName.Replace("Gardetix.MobileComputing.Pcsw.Card.TextMessage", "Calvalin.Mbm.Legacy.TextMessage");
                }
                else if (typeName.Contains("Gardetix.MobileComputing.Pcsw.Card.MessageType"))
                {
                    typeName = typeName.Replace("Gardetix.MobileComputing.Pcsw.Card.MessageType", "Logic.Legacy.MessageType");
                }
                else if (typeName.Contains("Gardetix.MobileComputing.Pcsw.Card.MessageFormat"))
                {
                    typeName = typeName.Replace("Gardetix.MobileComputing.Pcsw.Card.MessageFormat", "Logic.Legacy.MessageFormat");
                }

                if (reflectedType == null)
                {
                    reflectedType = Type.GetType(String.Format("{0}, {1}", typeName, assemblyName));
                }

                return reflectedType;
            }
        }

        /// <summary>
        /// Result of the action decision in DeleteMultipleSMS; the RequestReply variants show a
        /// reply-pending question in the dialog.
        /// </summary>
        private enum SmsDeleteActions
        {
            DeletePermanentlyRequestReply,
            MoveToTrashRequestReply,
            DeletePermanently,
            MoveToTrash
        }
    }
}
