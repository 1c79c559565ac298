/*
 * Hosts the searchList list and turns its activity into signals for parent elements. Each
 * selection change copies the selected count into NbrOfSelectedItems so bindings can follow it. A
 * double click on an item raises the bubbling SearchListDoubleClick event with
 * searchList.SelectedItem as its source. A delete request, from either the command binding or
 * SmsSroContextMenu.RequestDeleteEvent, raises the bubbling DeleteItems event with the
 * SelectedItems collection as its source. The control removes nothing itself; handlers higher in
 * the tree act on what it reports.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Calvalin.Mbm.Messaging.UserControls
{
    /// <summary>
    /// Interaction logic for SearchUserControl.xaml
    /// </summary>
    public partial class SearchUserControl : UserControl
    {
        #region --CONSTANTS--

        /// <summary>
        /// Starts at 0 and is written by the selection handler, so any value set from outside is
        /// replaced at the next selection change.
        /// </summary>
        public static readonly DependencyProperty NbrOfSelectedItemsProperty =
            DependencyProperty.Register(
            "NbrOfSelectedItems",
            typeof(int),
            typeof(SearchUserControl),
            new UIPropertyMetadata(0)
            );

        /// <summary>
        /// Bubbles, so any ancestor can handle it on its own element without holding a reference to
        /// this control.
        /// </summary>
        public static readonly RoutedEvent SearchListDoubleClickEvent =
            EventManager.RegisterRoutedEvent("SearchListDoubleClick",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(SearchUserControl));

        public static readonly RoutedEvent DeleteItemsEvent =
            EventManager.RegisterRoutedEvent("DeleteItems",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(SearchUserControl));
        #endregion --CONSTANTS--

        /// <summary>
        /// Initializes a new instance of the SearchUserControl class.
        /// </summary>
        public SearchUserControl()
        {
            InitializeComponent();
            // Stays subscribed for the control's lifetime, and each raise of that event makes this
            // instance raise DeleteItems.
            SmsSroContextMenu.RequestDeleteEvent += SmsSroContextMenu_ReqDelete;
            searchList.SelectionChanged += searchList_SelectionChanged;
        }

        #region --DEPENDENCY PROPERTIES--

        public int NbrOfSelectedItems
        {
            get { return (int)GetValue(NbrOfSelectedItemsProperty); }
            set { SetValue(NbrOfSelectedItemsProperty, value); }
        }
        #endregion --DEPENDENCY PROPERTIES--

        #region --ROUTED EVENTS--

        /// <summary>
        /// "searchList_DoubleClick"
        /// </summary>
        public event RoutedEventHandler SearchListDoubleClick
        {
            add { AddHandler(SearchListDoubleClickEvent, value); }
            remove { RemoveHandler(SearchListDoubleClickEvent, value); }
        }
        /// <summary>
        /// "DeleteItems"
        /// </summary>
        public event RoutedEventHandler DeleteItems
        {
            add { AddHandler(DeleteItemsEvent, value); }
            remove { RemoveHandler(DeleteItemsEvent, value); }
        }

        #endregion --ROUTED EVENTS--

        #region --EVENT HANDLERS--

        private void ViewSearchItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The selected item is passed as the event source, so handlers read the double-clicked
            // item from the event arguments.
            RaiseEvent(new RoutedEventArgs(
                SearchListDoubleClickEvent, searchList.SelectedItem));
        }

        private void searchList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (searchList.SelectedItems == null)
            {
                NbrOfSelectedItems = 0;
            }
            // For example, selecting three rows sets the property to 3, and clearing the selection
            // sets it to 0.
            NbrOfSelectedItems = searchList.SelectedItems.Count;
        }

        #endregion --EVENT HANDLERS--

        #region --UI EVENT HANDLERS--

        /// <summary>
        /// Determines whether the command can be executed
        /// </summary>
        private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            //Determines the command can be executed
            e.CanExecute = true;
        }

        /// <summary>
        /// Delete a list item from the list has been chosen
        /// </summary>
        private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The command and the context menu both go through the same method, so listeners
            // receive an identical DeleteItems event from either path.
            FireDeleteItemsFromList();
        }

        /// <summary>
        /// Eventhandler for SmsSroContextMenu
        /// </summary>
        private void SmsSroContextMenu_ReqDelete(object sender, EventArgs e)
        {
            FireDeleteItemsFromList();
        }

        #endregion --UI EVENT HANDLERS--

        #region --FIRE EVENTS--

        /// <summary>
        /// Delete items from the searchList
        /// </summary>
        private void FireDeleteItemsFromList()
        {
            RaiseEvent(new RoutedEventArgs(DeleteItemsEvent, searchList.SelectedItems));
        }
        #endregion --FIRE EVENTS--
    }
}
