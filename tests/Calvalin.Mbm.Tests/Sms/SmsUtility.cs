using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Calvalin.Mbm.Customization;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Model;
using Calvalin.Mbm.ModelComponent;
using Calvalin.Mbm.ModelObject;

namespace Calvalin.Mbm.Tests.Sms
{
    /// <summary>
    /// The SMS utility as MessagingApplication starts it: the handlers its views give the model, then
    /// MessagingModel.InitializeBackground over the real components and the modem stand-in. Started once.
    /// Two WPF parts cannot run under Mono and are set through the program's seams: the SMS customization
    /// (read from WPF images and XAML brushes) is a plain one, and the phone book's view (a CollectionViewSource)
    /// is left out of the phone book's start.
    /// </summary>
    internal static class SmsUtility
    {
        /// <summary>
        /// Guards the one-time start, since the constructor of every test calls Start.
        /// </summary>
        private static readonly object mLock = new object();
        /// <summary>
        /// Holds every event message since the start. The list is never cleared, so HasModelEvent
        /// answers for the whole run. It is locked because events can come from other threads.
        /// </summary>
        private static readonly List<string> mModelEvents = new List<string>();
        private static MessagingModel mModel;

        /// <summary>
        /// The text the model last put in the new-SMS text box (EditMessage.SmsMessageTextBoxUpdate).
        /// </summary>
        public static string MessageTextBox;

        public static MessagingModel Start()
        {
            TestEnvironment.Use();
            lock (mLock)
            {
                if (mModel == null)
                {
                    // These three seams are set before MessagingModel.Instance is first used, so
                    // the model and its components are built over them.
                    TestEnvironment.Registry.NbrOfDigitsForContactMatch = 7;
                    MbmPresentation.Customization.Messaging = new PlainSmsCustomization();
                    ModelComponentFactory.SetInstance<IPhoneBook>(new PhoneBookWithoutView());

                    // What MessagingApplication.InitializeModel and OnModelEvent give the model.
                    MessagingModel model = MessagingModel.Instance;
                    model.ModelEvent += (sender, e) =>
                    {
                        lock (mModelEvents)
                        {
                            mModelEvents.Add(e.Message);
                        }
                        // A class-zero SMS is shown through the user-message seam, as the
                        // application shows it.
                        if (e.Message == "ShowClassZeroSms")
                        {
                            MbmPresentation.UserMessage.ShowClassZeroSms(e.Param);
                        }
                    };
                    // The number and concat updates are ignored; only the text box update is kept.
                    model.SendMessage.SmsNumberUpdate += text => { };
                    model.EditMessage.SmsMessageTextBoxUpdate += text => MessageTextBox = text;
                    model.Configuration.SmsMaxConcatUpdate += index => { };

                    // The model is started after every handler is attached, so no event of the
                    // start is lost.
                    model.InitializeBackground();
                    // Set only after a start that did not throw, so a failed start is tried again
                    // by the next Start.
                    mModel = model;
                }
            }
            return mModel;
        }

        /// <summary>
        /// True once the model has sent the event to the application.
        /// </summary>
        public static bool HasModelEvent(string message)
        {
            lock (mModelEvents)
            {
                return mModelEvents.Contains(message);
            }
        }

        /// <summary>
        /// A command of a view: the verb to the component or model object.
        /// </summary>
        public static void Execute(object target, string verb)
        {
            ((ICommand)target).Execute(verb);
        }

        /// <summary>
        /// An SMS arrives at the modem; answers it as the SMS utility has stored it.
        /// </summary>
        public static SMSObject Receive(string number, string text)
        {
            MBM.Device.StandIn.ReceiveSms(number, text);
            // The SMS is looked up by text straight away. The answer is the first SMS with that
            // text, or null when the SMS utility has not stored it yet.
            return mModel.SMSList.SMSs.Find(s => s.Text == text);
        }

        /// <summary>
        /// An SMS written and sent as the new-SMS view sends it; answers it once the modem has sent it.
        /// </summary>
        public static SMSObject Send(string numbers, string text)
        {
            mModel.SendMessage.SendToContact = numbers;
            mModel.SendMessage.NewSMS.Text = text;
            Execute(mModel.SendMessage, "SendSms");
            SMSObject sms = mModel.SMSList.SMSs.Find(s => s.Text == text);
            // The wait's result is ignored, so after its 5 seconds the SMS is answered unsent.
            TestEnvironment.WaitFor(() => sms.Status == SMSGuiStatus.Sent);
            return sms;
        }

        /// <summary>
        /// The SMS stored on the SIM.
        /// </summary>
        public static List<MBM.SMSContent> SimMessages()
        {
            int error = 0;
            return MBM.Device.StandIn.GetSMSList(ref error);
        }

        /// <summary>
        /// An item of the search result list.
        /// </summary>
        public static SearchResultObject SearchResult(object value)
        {
            SearchResultObject result = ModelObjectFactory.Create<SearchResultObject>();
            result.Value = value;
            return result;
        }

        /// <summary>
        /// The SMS as the SMS store holds it on disk.
        /// </summary>
        public static SMSObject OnDisk(SMSObject sms)
        {
            // Null when the store holds no SMS with that ID.
            return DataAccess.DataSourceFactory.SmsXmlDataSource.GetSmsOnDisk().Find(s => s.ID == sms.ID);
        }

        /// <summary>
        /// A contact saved in the phone book as the contact view saves a new one.
        /// </summary>
        public static PhoneBookPostObject SaveContact(string name, string mobileNumber)
        {
            PhoneBookPostObject post = ModelObjectFactory.Create<PhoneBookPostObject>();
            post.Name = name;
            post.MobileNumber = mobileNumber;
            Execute(post, "SavePost");
            return post;
        }

        /// <summary>
        /// The SMS customization with the values of the generic customization that the SMS logic reads.
        /// </summary>
        private class PlainSmsCustomization : SMSCustomization
        {
            public PlainSmsCustomization()
            {
                // One part by default: a new SMS is cut to 160 characters unless the configuration
                // allows more.
                SmsDefaultConcatNumber = 1;
                SmsLongSmsSupportOperator = string.Empty;
            }
        }

        /// <summary>
        /// The phone book component without its view: everything goes to PhoneBook.Instance; its start stops
        /// where it makes the sorted view of the contacts, which needs WPF.
        /// </summary>
        private class PhoneBookWithoutView : IPhoneBook
        {
            private PhoneBook Real
            {
                get { return PhoneBook.Instance; }
            }

            /// <summary>
            /// Under Mono the real start throws MissingMethodException where it builds the view.
            /// Everything before that point has run; the rest of the start is skipped.
            /// </summary>
            public void InitializeComponent()
            {
                try
                {
                    Real.InitializeComponent();
                }
                catch (MissingMethodException)
                {
                }
            }

            public ICollectionView FilteredPhoneBook { get { return Real.FilteredPhoneBook; } }
            public PhoneBookPostObject SelectedPhoneBookPost { get { return Real.SelectedPhoneBookPost; } set { Real.SelectedPhoneBookPost = value; } }
            public PhoneBookSortOrder SortOrder { get { return Real.SortOrder; } set { Real.SortOrder = value; } }
            public string SearchName { get { return Real.SearchName; } set { Real.SearchName = value; } }
            public int PhoneBookLength { get { return Real.PhoneBookLength; } }
            public ObservableCollection<PhoneBookPostObject> ThePhoneBook { get { return Real.ThePhoneBook; } }
            public PhoneBookPostObject GetPost(string nbr) { return Real.GetPost(nbr); }
            public void AddNumberToPhoneBook(string number) { Real.AddNumberToPhoneBook(number); }
            public void DeleteContactFromList(IList contacts) { Real.DeleteContactFromList(contacts); }
            public bool DeletePostFromPhoneBook(PhoneBookPostObject post) { return Real.DeletePostFromPhoneBook(post); }
            public bool DeletePostFromPhoneBook(int[] ids) { return Real.DeletePostFromPhoneBook(ids); }
            public bool ImportPhoneBook(string filePath) { return Real.ImportPhoneBook(filePath); }
            public bool SavePostToPhoneBook(PhoneBookPostObject post) { return Real.SavePostToPhoneBook(post); }
            public event PropertyChangedEventHandler PropertyChanged { add { Real.PropertyChanged += value; } remove { Real.PropertyChanged -= value; } }
            public event EventHandler CanExecuteChanged { add { ((ICommand)Real).CanExecuteChanged += value; } remove { ((ICommand)Real).CanExecuteChanged -= value; } }
            public event ModelEventHandler ModelEvent { add { Real.ModelEvent += value; } remove { Real.ModelEvent -= value; } }
            public bool CanExecute(object parameter) { return ((ICommand)Real).CanExecute(parameter); }
            public void Execute(object parameter) { ((ICommand)Real).Execute(parameter); }
            public void Dispose() { Real.Dispose(); }
        }
    }
}
