/*
 * Context menu whose Delete and Delete all clicks are passed on through static events. Any
 * subscriber receives clicks from every instance of this menu, with the clicking instance as
 * sender.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Calvalin.Mbm.Messaging.UserControls
{
    /// <summary>
    /// Interaction logic for SmsSroContextMenu.xaml
    /// </summary>
    public partial class SmsSroContextMenu : UserControl
    {
        #region SendOrReceive Events (RequestDeleteEvent, RequestDeleteAllEvent)
        public static event EventHandler RequestDeleteEvent;

        private void ContextMenuDelete_Click(object sender, RoutedEventArgs e)
        {
            // Raises only when at least one handler is attached. It passes a new, empty EventArgs.
            if (RequestDeleteEvent != null) RequestDeleteEvent(this, new EventArgs());
        }

        public static event EventHandler RequestDeleteAllEvent;

        private void ContextMenuDeleteAll_Click(object sender, RoutedEventArgs e)
        {
            // Same rule for delete-all: nothing happens when no handler is attached.
            if (RequestDeleteAllEvent != null) RequestDeleteAllEvent(this, new EventArgs());
        }

        #endregion

        #region Constructor

        public SmsSroContextMenu()
        {
            InitializeComponent();
        }

        #endregion
    }
}
