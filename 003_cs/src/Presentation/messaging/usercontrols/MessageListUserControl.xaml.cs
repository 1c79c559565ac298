/*
 * List of SMS messages that reports user actions upward through bubbling routed events and does
 * not change the list itself. Double-click, delete, shift-delete and recover each raise an event
 * whose Source is the current selection. Context-menu "all" requests wrap the raise in SelectAll
 * and UnselectAll. The selection handler keeps a count property in sync. It also remembers the
 * last ItemsSource so focus is reset once each time a new source is bound.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Calvalin.Mbm.Messaging;

namespace Calvalin.Mbm.Messaging.UserControls
{
    /// <summary>
    /// Interaction logic for MessageListUserControl.xaml
    /// </summary>
    public partial class MessageListUserControl : UserControl
    {
        #region Dependency Properties

        #region NbrOfSelectedItems

        /// <summary>
        /// Registered as "NbrOfSelectedItems", with a default of 0. It mirrors the selection count
        /// set in smsList_SelectionChanged.
        /// </summary>
        public static readonly DependencyProperty NbrOfSelectedMessagesProperty = DependencyProperty.Register(
            "NbrOfSelectedItems",
            typeof(int),
            typeof(MessageListUserControl),
            new UIPropertyMetadata(0));

        public int NbrOfSelectedItems
        {
            get { return (int)GetValue(NbrOfSelectedMessagesProperty); }
            set { SetValue(NbrOfSelectedMessagesProperty, value); }
        }
        #endregion
        #endregion
        
        #region DoubleClick event handling

        /// <summary>
        /// Add / Remove MessageListDoubleClick event handler
        /// </summary>
        public event RoutedEventHandler MessageListDoubleClick
        {
            add { AddHandler(MessageListDoubleClickEvent, value); }
            remove { RemoveHandler(MessageListDoubleClickEvent, value); }
        }

        /// <summary>
        /// Bubbles to ancestors. The args' Source is the single SelectedItem, which is null when
        /// nothing is selected.
        /// </summary>
        public static readonly RoutedEvent MessageListDoubleClickEvent =
            EventManager.RegisterRoutedEvent("MessageListDoubleClick",
                RoutingStrategy.Bubble,
                typeof(RoutedEventHandler),
                typeof(MessageListUserControl));

        private void ViewMessageItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Simply raise the event
            RaiseEvent(new RoutedEventArgs(MessageListUserControl.MessageListDoubleClickEvent, smsList.SelectedItem));
        }
        #endregion

        #region Item delete 
        /// <summary>
        /// Reacts only when the updated binding is ItemsSource. It then gives focus to the whole
        /// control.
        /// </summary>
        void smsList_SourceUpdated(object sender, DataTransferEventArgs e)
        {
            if (e.Property == ItemsControl.ItemsSourceProperty)
            {
                this.Focus();
            }
        }

        #region Event handling of SmsDeleted
        /// <summary>
        /// Add / Remove DeleteMessages event handler
        /// </summary>
        public event RoutedEventHandler DeleteMessages
        {
            add { AddHandler(DeleteMessagesEvent, value); }
            remove { RemoveHandler(DeleteMessagesEvent, value); }
        }

        public static readonly RoutedEvent DeleteMessagesEvent =
            EventManager.RegisterRoutedEvent("DeleteMessages",
                RoutingStrategy.Bubble,
                typeof(RoutedEventHandler),
                typeof(MessageListUserControl));

        /// <summary>
        ///  Add / Remove ShiftDeleteMessages event handler
        /// </summary>
        public event RoutedEventHandler ShiftDeleteMessages
        {
            add { AddHandler(ShiftDeleteMessagesEvent, value); }
            remove { RemoveHandler(ShiftDeleteMessagesEvent, value); }
        }

        public static readonly RoutedEvent ShiftDeleteMessagesEvent =
            EventManager.RegisterRoutedEvent("ShiftDeleteMessages",
                RoutingStrategy.Bubble,
                typeof(RoutedEventHandler),
                typeof(MessageListUserControl));

        /// <summary>
        /// Picks between two events. Both carry the same SelectedItems collection, so handlers tell
        /// plain delete from shift-delete only by which event they subscribe to.
        /// </summary>
        private void DeleteSmsFromList(bool ShiftDelete)
        {
            if (ShiftDelete)
            {
                RaiseEvent(new RoutedEventArgs(MessageListUserControl.ShiftDeleteMessagesEvent, smsList.SelectedItems));
            }
            else
            {
                // Simply raise the event
                RaiseEvent(new RoutedEventArgs(MessageListUserControl.DeleteMessagesEvent, smsList.SelectedItems));
            }
        }      

        private void DeleteFromList(object sender, RoutedEventArgs e)
        {
            DeleteSmsFromList(false);
        }

        private void DeleteAllFromList(object sender, RoutedEventArgs e)
        {
            // Selects everything so the selection-based event carries every message. Handlers run
            // before UnselectAll clears the selection again.
            smsList.SelectAll();
            DeleteSmsFromList(false);
            smsList.UnselectAll();
        }

        private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
        
                // Always enabled, so an empty selection still reaches Executed.
                e.CanExecute = true;
            
        }

        private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // A missing or non-string parameter becomes null and leads to a plain delete.
            // "ShiftDelete" leads to the shift-delete event. Any other string, such as "Delete",
            // raises nothing.
            string parameter = e.Parameter as String;
            if (parameter == null)
            {
                DeleteSmsFromList(false);
            }
            else if (parameter.Equals("ShiftDelete"))
            {
                DeleteSmsFromList(true);
            }
        }

        private void SmsContextMenu_ReqDelete(object sender, System.EventArgs e)
        {
           // Raises the same DeleteMessages event as DeleteSmsFromList(false), so context-menu and
           // command deletes reach the same handlers.
           FireDeleteItemsFromList();
        }

        private void SmsContextMenu_ReqDeleteAll(object sender, System.EventArgs e)
        {
            // Uses the select-all, raise, unselect order shown in DeleteAllFromList.
            smsList.SelectAll();
            FireDeleteItemsFromList();
            smsList.UnselectAll();
        }

        private void FireDeleteItemsFromList()
        {
            RaiseEvent(new RoutedEventArgs(MessageListUserControl.DeleteMessagesEvent, smsList.SelectedItems));
        }
        #endregion
        #endregion

        #region Event handling of SmsRecover

        /// <summary>
        /// Add / Remove RecoverMessage event handler
        /// </summary>
        public event RoutedEventHandler RecoverMessage
        {
            add { AddHandler(RecoverMessageEvent, value); }
            remove { RemoveHandler(RecoverMessageEvent, value); }
        }

        /// <summary>
        /// Bubbling event for restoring messages. Its Source is the selected items, as with the
        /// delete events.
        /// </summary>
        public static readonly RoutedEvent RecoverMessageEvent =
            EventManager.RegisterRoutedEvent("RecoverMessage",
                RoutingStrategy.Bubble,
                typeof(RoutedEventHandler),
                typeof(MessageListUserControl));

       

        private void SmsContextMenu_ReqRecover(object sender, System.EventArgs e)
        {
            FireRecoverMessagesFromTrash();
        }

        private void SmsContextMenu_ReqRecoverAll(object sender, System.EventArgs e)
        {
            // Recover-all follows the same order: select all, raise with the full selection, then
            // clear it.
            smsList.SelectAll();
            FireRecoverMessagesFromTrash();
            smsList.UnselectAll();
        }

        private void FireRecoverMessagesFromTrash()
        {
            RaiseEvent(new RoutedEventArgs(MessageListUserControl.RecoverMessageEvent, smsList.SelectedItems));
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Starts as a fresh object that no ItemsSource can equal. This guarantees that the first
        /// selection change always runs the focus step in smsList_SelectionChanged.
        /// </summary>
        private object reftoitems = new object();
        public MessageListUserControl()
        {
            InitializeComponent();

            // Context-menu requests are routed to the Fire methods. Delete-all and recover-all
            // wrap those methods with SelectAll and UnselectAll.
            SmsContextMenu.RequestDeleteMessageEvent += new System.EventHandler(SmsContextMenu_ReqDelete);
            SmsContextMenu.RequestDeleteAllMessagesEvent += new System.EventHandler(SmsContextMenu_ReqDeleteAll);
            
            SmsContextMenu.RequestRecoverEvent += new System.EventHandler(SmsContextMenu_ReqRecover);
            SmsContextMenu.RequestRecoverAllEvent += new System.EventHandler(SmsContextMenu_ReqRecoverAll);

            smsList.SelectionChanged += new SelectionChangedEventHandler(smsList_SelectionChanged);
            smsList.SourceUpdated += new EventHandler<DataTransferEventArgs>(smsList_SourceUpdated);
        }

        #endregion

        #region SelectionChanged
        private void smsList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (smsList.SelectedItems == null) NbrOfSelectedItems = 0;
            // Compares the current ItemsSource with the last one seen. When a list A is replaced
            // by B, focus is set once and B is remembered. Later selection changes within B skip
            // this step.
            if (!(object.Equals(reftoitems, smsList.ItemsSource)))
            {
                // I.E. Set correct focus element when switching folder or what not.
                FocusManager.SetFocusedElement(Application.Current.MainWindow, smsList);
                reftoitems = smsList.ItemsSource;
            }
            // Reads the live count after any focus change. For example, two selected messages set
            // the property to 2.
            NbrOfSelectedItems = smsList.SelectedItems.Count;
        }
        #endregion
    }
}
