/*
 * Contact list that tracks its selection count and reports delete requests by raising a bubbling
 * routed event. The event's Source is the list of contacts to remove. A single delete or the
 * command passes the current selection. Delete-all passes the list's whole Items collection and
 * leaves the selection alone, unlike the group and message lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Calvalin.Mbm.Messaging;

namespace Calvalin.Mbm.Messaging.UserControls
{
    /// <summary>
    /// Interaction logic for PhoneBookControl.xaml
    /// </summary>
    public partial class PhoneBookControl : UserControl
    {
        #region Dependency Properties

        #region NbrOfSelectedItems

        /// <summary>
        /// Registered as "NbrOfSelectedItems" with a default of 0. It is kept in step with the
        /// list's selection.
        /// </summary>
        public static readonly DependencyProperty NbrOfSelectedContactsProperty = DependencyProperty.Register(
            "NbrOfSelectedItems",
            typeof(int),
            typeof(PhoneBookControl),
            new UIPropertyMetadata(0));

        public int NbrOfSelectedItems
        {
            get { return (int)GetValue(NbrOfSelectedContactsProperty); }
            set { SetValue(NbrOfSelectedContactsProperty, value); }
        }
        #endregion
        #endregion

        #region Constructor

        public PhoneBookControl()
        {
            InitializeComponent();

            // Context-menu delete requests from SmsContextMenu are attached once, in the
            // constructor.
            SmsContextMenu.RequestDeleteContactEvent += new System.EventHandler(ContactsContextMenu_ReqDelete);
            SmsContextMenu.RequestDeleteAllContactsEvent += new System.EventHandler(ContactsContextMenu_ReqDeleteAll);
            phoneBookList.SelectionChanged += new SelectionChangedEventHandler(phoneBookList_SelectionChanged);
        }

        #endregion

        #region SelectionChanged
        private void phoneBookList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (phoneBookList.SelectedItems == null) NbrOfSelectedItems = 0;
            // Copies the selection size into the bound property. For example, selecting four
            // contacts gives 4.
            NbrOfSelectedItems = phoneBookList.SelectedItems.Count;
        }
        #endregion

        #region Event handling of ContactsDeleted

        /// <summary>
        /// Add / Remove DeleteContacts event handler
        /// </summary>
        public event RoutedEventHandler DeleteContacts
        {
            add { AddHandler(DeleteContactsEvent, value); }
            remove { RemoveHandler(DeleteContactsEvent, value); }
        }

        public static readonly RoutedEvent DeleteContactsEvent =
            EventManager.RegisterRoutedEvent("DeleteContacts",
                RoutingStrategy.Bubble,
                typeof(RoutedEventHandler),
                typeof(PhoneBookControl));

        private void ContactsContextMenu_ReqDelete(object sender, System.EventArgs e)
        {
            // Passes only the selected contacts. With nothing selected the list is empty, but the
            // event is still raised.
            DeleteContactFromList(phoneBookList.SelectedItems);
        }
        private void ContactsContextMenu_ReqDeleteAll(object sender, System.EventArgs e)
        {
            // Passes every item in the list directly, with no SelectAll or UnselectAll step.
            DeleteContactFromList(phoneBookList.Items);
        }

        private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {

            // Always enabled, so the command can raise the event with an empty selection.
            e.CanExecute = true;

        }

        private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            DeleteContactFromList(phoneBookList.SelectedItems);
        }

        private void DeleteContactFromList(IList itemsToRemove)
        {
            // Simply raise the event
            RaiseEvent(new RoutedEventArgs(PhoneBookControl.DeleteContactsEvent, itemsToRemove));
        }
        #endregion
    }
}
