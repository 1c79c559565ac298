using System;
using System.Windows;
using System.Windows.Controls;

namespace Calvalin.Mbm.Messaging.UserControls
{
    /// <summary>
    /// Interaction logic for SmsContextMenu.xaml
    /// </summary>
    public partial class SmsContextMenu : UserControl
    {
        /// <summary>
        /// Constructor for the SmsContextMenu class.
        /// </summary>
        public SmsContextMenu()
        {
            // Only loads the XAML. Every request below is exposed as a static event, not a
            // per-instance one.
            InitializeComponent();
        }
        #region Delete


        /// <summary>
        /// Event is raised when a user clicked delete button on the context menu
        /// </summary>
        static public event EventHandler RequestDeleteEvent;

        /// <summary>
        /// Event, delete selected items in the SearchListView
        /// </summary>
        private void ContextMenuDelete_Click(
            object sender,
            RoutedEventArgs e
            )
        {
            // Static event: one subscription on the type receives clicks from every SmsContextMenu
            // instance, and sender tells the menus apart. A subscriber stays referenced until it
            // unsubscribes. With no subscribers the click does nothing.
            if (RequestDeleteEvent != null)
            {
                RequestDeleteEvent(this, new EventArgs());
            }
        }

        /// <summary>
        /// Event is raised when a user clicked "DeleteAll" menu item in context menu
        /// </summary>
        static public event EventHandler RequestDeleteAllEvent;

        /// <summary>
        /// Event, delete all SMS in the ResultListView
        /// </summary>
        private void ContextMenuDeleteAll_Click(
            object sender,
            RoutedEventArgs e
            )
        {
            // Carries no arguments and no selection. The subscriber alone decides what "all"
            // covers.
            if (RequestDeleteAllEvent != null)
            {
                RequestDeleteAllEvent(this, new EventArgs());
            }
        }

        /// <summary>
        /// Event is raised when a user clicked delete button on the context menu
        /// </summary>
        static public event EventHandler RequestDeleteMessageEvent;

        /// <summary>
        /// Event, delete selected SMS in the MessagesListView
        /// </summary>
        private void ContextMenuDeleteMessage_Click(
            object sender,
            RoutedEventArgs e
            )
        {
            // Separate from RequestDeleteEvent, although both describe a delete button. A
            // subscriber to one never receives the other, so each list must subscribe to the event
            // for its own menu item.
            if (RequestDeleteMessageEvent != null)
            {
                RequestDeleteMessageEvent(this, new EventArgs());
            }
        }

        /// <summary>
        /// Event is raised when a user clicked "DeleteAll" menu item in context menu
        /// </summary>
        static public event EventHandler RequestDeleteAllMessagesEvent;

        /// <summary>
        /// Event, delete all SMS in the SMSListView
        /// </summary>
        private void ContextMenuDeleteAllMessages_Click(
            object sender,
            RoutedEventArgs e
            )
        {
            if (RequestDeleteAllMessagesEvent != null)
            {
                RequestDeleteAllMessagesEvent(this, new EventArgs());
            }
        }

        /// <summary>
        /// Event is raised when a user clicked delete button on the context menu
        /// </summary>
        static public event EventHandler RequestDeleteContactEvent;

        /// <summary>
        /// Event, delete selected contacts in the ContactsListView
        /// </summary>
        private void ContextMenuDeleteContact_Click(
            object sender,
            RoutedEventArgs e
            )
        {
            // Contacts have their own pair of events, independent of the message and group events.
            if (RequestDeleteContactEvent != null)
            {
                RequestDeleteContactEvent(this, new EventArgs());
            }
        }

        /// <summary>
        /// Event is raised when a user clicked "DeleteAll" menu item in context menu
        /// </summary>
        static public event EventHandler RequestDeleteAllContactsEvent;

        /// <summary>
        /// Event, delete all contacts in the ContactsListView
        /// </summary>
        private void ContextMenuDeleteAllContacts_Click(
            object sender,
            RoutedEventArgs e
            )
        {
            if (RequestDeleteAllContactsEvent != null)
            {
                RequestDeleteAllContactsEvent(this, new EventArgs());
            }
        }

        /// <summary>
        /// Event is raised when a user clicked delete button on the context menu
        /// </summary>
        static public event EventHandler RequestDeleteGroupEvent;

        /// <summary>
        /// Event, delete selected groups in the GroupsListView
        /// </summary>
        private void ContextMenuDeleteGroup_Click(
            object sender,
            RoutedEventArgs e
            )
        {
            // Same pattern as contacts. Sender is the menu instance, and EventArgs carries
            // nothing.
            if (RequestDeleteGroupEvent != null)
            {
                RequestDeleteGroupEvent(this, new EventArgs());
            }
        }

        /// <summary>
        /// Event is raised when a user clicked "DeleteAll" menu item in context menu
        /// </summary>
        static public event EventHandler RequestDeleteAllGroupsEvent;

        /// <summary>
        /// Event, delete all groups in the GroupsListView
        /// </summary>
        private void ContextMenuDeleteAllGroups_Click(
            object sender,
            RoutedEventArgs e
            )
        {
            if (RequestDeleteAllGroupsEvent != null)
            {
                RequestDeleteAllGroupsEvent(this, new EventArgs());
            }
        }
        #endregion

        #region Recover

        /// <summary>
        /// Event is raised when a user clicked recover button on the context menu
        /// </summary>
        static public event EventHandler RequestRecoverEvent;

        /// <summary>
        /// Event, Recover select items in deletedListView
        /// </summary>
        private void ContextMenuRecover_Click(
            object sender,
            RoutedEventArgs e
            )
        {
            // Recover follows the same static pattern as the delete events: null check, then raise
            // with empty EventArgs.
            if (RequestRecoverEvent != null)
            {
                RequestRecoverEvent(this, new EventArgs());
            }
        }

        /// <summary>
        /// Event is raised when a user clicked "Recover all" menu item in context menu
        /// </summary>
        static public event EventHandler RequestRecoverAllEvent;

        /// <summary>
        /// Event, Recover all SMS, sro and contact items in deletedListView
        /// </summary>
        private void ContextMenuRecoverAll_Click(
            object sender,
            RoutedEventArgs e
            )
        {
            if (RequestRecoverAllEvent != null)
            {
                RequestRecoverAllEvent(this, new EventArgs());
            }
        }
        #endregion
    }
}
