using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Linq;

namespace Calvalin.Mbm.MbmProcess
{
    /// <summary>
    /// Events between the processes of the product: show an SMS in the SMS utility, show the main
    /// window of the Wireless Manager and synchronize its SMS notification. Each event is a named
    /// event of the session; the data of the event (SMS id, phone number, text) goes in a file of
    /// the user data folder, written before the event is set. The events are raised on a thread
    /// of the thread pool.
    /// </summary>
    public class InterProcessEvent : IDisposable
    {
        #region Delegates and Events

        public delegate void ShowSmsEventHandler(int id);
        public delegate void ShowGUIEventHandler();
        public delegate void SynchronizeSmsNotificationEventHandler(string phoneNumber, string text, int id);

        /// <summary>
        /// Another process asks to show the SMS with the id (-1: the last one).
        /// </summary>
        public event ShowSmsEventHandler ShowSms;

        /// <summary>
        /// Another process asks to show the Wireless Manager main window.
        /// </summary>
        public event ShowGUIEventHandler ShowWmMainWindow;

        /// <summary>
        /// Another process has received an SMS that the SMS notification shall show.
        /// </summary>
        public event SynchronizeSmsNotificationEventHandler SynchronizeSmsNotification;

        #endregion

        #region Fields

        private const string EVENT_PREFIX = "Calvalin.Mbm.InterProcessEvent.";
        private const string SHOW_SMS = "ShowSms";
        private const string SHOW_WM_MAIN_WINDOW = "ShowWmMainWindow";
        private const string SYNCHRONIZE_SMS_NOTIFICATION = "SynchronizeSmsNotification";

        private List<EventWaitHandle> mHandles = new List<EventWaitHandle>();
        private List<RegisteredWaitHandle> mWaits = new List<RegisteredWaitHandle>();

        #endregion

        #region Listen

        public void StartListenForShowSms()
        {
            StartListen(SHOW_SMS, () =>
            {
                int id;
                try
                {
                    // A missing file, a missing element or a non-numeric Id drops the event
                    // without calling the handlers.
                    XElement data = XElement.Load(GetDataFile(SHOW_SMS));
                    id = int.Parse(data.Element("Id").Value);
                }
                catch (Exception)
                {
                    return;
                }
                // Handlers run on a thread pool thread, not on the UI thread.
                if (ShowSms != null)
                {
                    ShowSms(id);
                }
            });
        }

        public void StartListenForShowGui()
        {
            StartListen(SHOW_WM_MAIN_WINDOW, () =>
            {
                if (ShowWmMainWindow != null)
                {
                    ShowWmMainWindow();
                }
            });
        }

        public void StartListenForShowNotifyBalloon()
        {
            StartListen(SYNCHRONIZE_SMS_NOTIFICATION, () =>
            {
                string phoneNumber;
                string text;
                int id;
                try
                {
                    XElement data = XElement.Load(GetDataFile(SYNCHRONIZE_SMS_NOTIFICATION));
                    phoneNumber = data.Element("PhoneNumber").Value;
                    text = data.Element("Text").Value;
                    id = int.Parse(data.Element("Id").Value);
                }
                catch (Exception)
                {
                    return;
                }
                if (SynchronizeSmsNotification != null)
                {
                    SynchronizeSmsNotification(phoneNumber, text, id);
                }
            });
        }

        #endregion

        #region Trigger

        public static void TriggerShowSms(int id)
        {
            Trigger(SHOW_SMS, new XElement("Event", new XElement("Id", id)));
        }

        public static void TriggerShowWmMainWindow()
        {
            Trigger(SHOW_WM_MAIN_WINDOW, null);
        }

        public static void TriggerSynchronizeSMSNotification(string phoneNumber, string text, int id)
        {
            Trigger(SYNCHRONIZE_SMS_NOTIFICATION, new XElement("Event",
                new XElement("PhoneNumber", phoneNumber),
                new XElement("Text", text),
                new XElement("Id", id)));
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Waits are unregistered before their handles are closed. Unregister does not wait for
            // a callback that is already running.
            foreach (RegisteredWaitHandle wait in mWaits)
            {
                wait.Unregister(null);
            }
            mWaits.Clear();

            foreach (EventWaitHandle handle in mHandles)
            {
                handle.Close();
            }
            mHandles.Clear();
        }

        #endregion

        #region Private Methods

        private void StartListen(string name, Action raise)
        {
            // The event is AutoReset and starts unset, so each Set wakes one callback, and several
            // Sets that arrive before the callback runs collapse into one. The name must equal the
            // one Trigger opens, EVENT_PREFIX plus the same constant. If another process already
            // created the event, this opens the existing one.
            EventWaitHandle handle = new EventWaitHandle(false, EventResetMode.AutoReset, EVENT_PREFIX + name);
            mHandles.Add(handle);
            // executeOnlyOnce is false, so the wait re-arms after every signal and raise runs on a
            // pool thread each time until Dispose unregisters it. With an infinite timeout,
            // timedOut is never true.
            mWaits.Add(ThreadPool.RegisterWaitForSingleObject(handle, (state, timedOut) => raise(), null, Timeout.Infinite, false));
        }

        private static void Trigger(string name, XElement data)
        {
            if (data != null)
            {
                // The data file is written before Set so that the woken listener finds it. Each
                // trigger replaces the file, so the listener reads whatever the latest trigger
                // wrote.
                data.Save(GetDataFile(name));
            }

            EventWaitHandle handle;
            // With no listening process the event does not exist and nothing is signalled, but the
            // data file has still been written. Closing our handle does not undo the Set already
            // made.
            if (EventWaitHandle.TryOpenExisting(EVENT_PREFIX + name, out handle))
            {
                handle.Set();
                handle.Close();
            }
        }

        private static string GetDataFile(string name)
        {
            // UserDataPath is concatenated directly, so it must end with a separator, giving for
            // example "InterProcessEvent.ShowSms.xml" in that folder.
            return MbmFramework.FileSystem.UserDataPath + "InterProcessEvent." + name + ".xml";
        }

        #endregion
    }
}
