/*
 * Tracks how many groups are selected in a list and reports delete requests by raising a bubbling
 * routed event that carries the list's selected items. Three paths raise it: a delete request, a
 * delete-all request from SmsContextMenu, and a command binding. Delete-all first selects every
 * group, raises the event, then clears the selection.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Calvalin.Mbm.Messaging;

namespace Calvalin.Mbm.Messaging.UserControls
{
    /// <summary>
    /// Interaction logic for GroupsUserControl.xaml
    /// </summary>
    public partial class GroupsUserControl : UserControl
    {
        #region Dependency Properties
        
        #region NbrOfSelectedItems
        
        /// <summary>
        /// The property is registered under the name "NbrOfSelectedItems", and bindings use that
        /// name rather than the field name. Its default is 0.
        /// </summary>
        public static readonly DependencyProperty NbrOfSelectedGroupsProperty = DependencyProperty.Register(
            "NbrOfSelectedItems",
            typeof(int),
            typeof(GroupsUserControl),
            new UIPropertyMetadata(0));

        public int NbrOfSelectedItems
        {
            get { return (int)GetValue(NbrOfSelectedGroupsProperty); }
            set { SetValue(NbrOfSelectedGroupsProperty, value); }
        }
        #endregion
        #endregion

        #region Constructor

        public GroupsUserControl()
        {
            InitializeComponent();

            // These handlers are attached in the constructor and are never detached in this class.
            SmsContextMenu.RequestDeleteGroupEvent += new System.EventHandler(GroupsContextMenu_ReqDelete);
            SmsContextMenu.RequestDeleteAllGroupsEvent += new System.EventHandler(GroupsContextMenu_ReqDeleteAll);

            GroupsList.SelectionChanged += new SelectionChangedEventHandler(GroupsList_SelectionChanged);
        }

        #endregion

        #region SelectionChanged
        private void GroupsList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (GroupsList.SelectedItems == null) NbrOfSelectedItems = 0;
            // Copies the selection size into the dependency property so bindings can follow it.
            // For example, selecting three groups sets it to 3.
            NbrOfSelectedItems = GroupsList.SelectedItems.Count;
        }
        #endregion

        #region Event handling of GroupsDeleted



        private void GroupsContextMenu_ReqDelete(object sender, System.EventArgs e)
        {
            DeleteGroupFromList();
        }
        private void GroupsContextMenu_ReqDeleteAll(object sender, System.EventArgs e)
        {
            // Delete-all reuses the selection-based delete. Handlers run inside RaiseEvent, so
            // they see every group selected before UnselectAll clears the selection.
            GroupsList.SelectAll();
            DeleteGroupFromList();
            GroupsList.UnselectAll();
        }

        private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {

            // Always true, so the command stays enabled even with nothing selected. Executing it
            // then raises the event with an empty selection.
            e.CanExecute = true;

        }

        private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            DeleteGroupFromList();
        }

        /// <summary>
        /// Add / Remove DeleteGroups event handler
        /// </summary>
        public event RoutedEventHandler DeleteGroups
        {
            add { AddHandler(DeleteGroupsEvent, value); }
            remove { RemoveHandler(DeleteGroupsEvent, value); }
        }

        /// <summary>
        /// The event bubbles, so any ancestor element can handle DeleteGroups for this control.
        /// </summary>
        public static readonly RoutedEvent DeleteGroupsEvent =
            EventManager.RegisterRoutedEvent("DeleteGroups",
                RoutingStrategy.Bubble,
                typeof(RoutedEventHandler),
                typeof(GroupsUserControl));


        private void DeleteGroupFromList()
        {
            // Simply raise the event
            RaiseEvent(new RoutedEventArgs(GroupsUserControl.DeleteGroupsEvent, GroupsList.SelectedItems));
        }
        #endregion
    }
}
