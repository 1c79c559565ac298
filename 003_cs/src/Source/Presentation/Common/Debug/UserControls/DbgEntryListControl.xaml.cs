using System.Collections;
using System.Windows;
using System.Windows.Controls;

using static Calvalin.Mbm.MbmFramework;

namespace Calvalin.Mbm.Debug.UserControls
{
    /// <summary>
    /// Interaction logic for DbgEntryListControl.xaml
    /// </summary>
    public partial class DbgEntryListControl
    {        
        #region Statics
        /// <summary>
        /// Holds the most recently constructed control. The static helpers below act only on that
        /// one.
        /// </summary>
        static DbgEntryListControl instance;
        public static event System.Windows.DragEventHandler DbgLogDroped;
        public static event SelectionChangedEventHandler DbgListSelectionChanged;
        #endregion

        #region Constructor

        public DbgEntryListControl()
        {
            InitializeComponent();
            // A later instance replaces this one as the target of GetSelectedItems and
            // ScrollToView.
            instance = this;

        }
        #endregion

        #region Statics

        public static IList GetSelectedItems()
        {
            return DbgEntryListControl.instance.loggView.SelectedItems;
        }

        public static void ScrollToView(DbgEvent message)
        {
            if (instance == null)
            {
                return;
            }
            // ScrollIntoView touches the ListView, so the call is marshalled to the main thread.
            // This lets ScrollToView be called from other threads.
            Thread.ExecuteOnMainThread(delegate() { instance.loggView.ScrollIntoView(message); });
        }
        #endregion


        #region EventHandlers
        /// <summary>
        /// This method captures the DragEvent, when an entry 
        /// is dropped on ListView.
        /// This method will raise a new event for the caller.
        /// </summary>
        /// <param name="sender">The ListView control.</param>
        /// <param name="e">The DragEventArgs.</param>
        void OnloggViewDrop(object sender, System.Windows.DragEventArgs e)
        {
            // The events are static, so handlers stay subscribed across instances. They are raised
            // only when a handler exists.
            if (DbgLogDroped != null)
            {
                DbgLogDroped(sender, e);
            }
        }

        private void loggViewSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (DbgListSelectionChanged != null)
            {
                DbgListSelectionChanged(sender, e);
            }
        } 
        #endregion
    }
}
