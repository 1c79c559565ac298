/*
 * Wraps an expander whose header and content come from the Header and Body dependency properties,
 * and colours a background element from the shared messaging customization. Changing Header picks
 * a fill by the header's exact type. Changing SMSStatus applies the message fill, plus full
 * opacity for delivered messages. A static flag set through IsNewContactAdded makes the next
 * header change on any instance expand that item and scroll it into view, then clears itself.
 * Expanding the expander marks the item as acknowledged.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Customization;


namespace Calvalin.Mbm.Messaging.UserControls
{
    /// <summary>
    /// Interaction logic for ListItemUserControl.xaml
    /// </summary>
    public partial class ListItemUserControl : UserControl
    {
        /// <summary>
        /// Shared by all instances, so only the first header change after it is set consumes it.
        /// </summary>
        private static bool m_isNewContactAdded = false;
        /// <summary>
        /// Read once when the type is first used; a customization object assigned later is not
        /// picked up by this field.
        /// </summary>
        private static SMSCustomization Customization = MbmPresentation.Customization.Messaging;

        #region " Properties "

        public static readonly DependencyProperty BodyProperty = DependencyProperty.Register(
            "Body",
            typeof(Visual),
            typeof(ListItemUserControl),
            new FrameworkPropertyMetadata
            {
                PropertyChangedCallback = new PropertyChangedCallback(OnBodyPropertyChanged),
                DefaultValue = null
            }
        );

        public Visual Body
        {
            get { return (Visual)GetValue(BodyProperty); }
            set { SetValue(BodyProperty, value); }
        }

        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            "Header",
            typeof(Visual),
            typeof(ListItemUserControl),
            new FrameworkPropertyMetadata
            {
                PropertyChangedCallback = new PropertyChangedCallback(OnHeaderPropertyChanged),
                DefaultValue = null
            }
        );

        public Visual Header
        {
            get { return (Visual)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        /// <summary>
        /// Registered under the name "SMSStatus", which bindings use, with a default of NoPDU, so
        /// the status callback runs only once a different value is set.
        /// </summary>
        public static readonly DependencyProperty MessageStatusProperty = DependencyProperty.Register(
            "SMSStatus",
            typeof(SmsStatus),
            typeof(ListItemUserControl),
            new FrameworkPropertyMetadata
            {
                PropertyChangedCallback = new PropertyChangedCallback(OnSMSStatusPropertyChanged),
                DefaultValue = SmsStatus.NoPDU
            }
        );

        public SmsStatus SMSStatus
        {
            get { return (SmsStatus)GetValue(MessageStatusProperty); }
            set { SetValue(MessageStatusProperty, value); }
        }

        public static readonly DependencyProperty IsAcknowledgedProperty = DependencyProperty.Register(
            "IsAcknowledged",
            typeof(bool),
            typeof(ListItemUserControl),
            new UIPropertyMetadata(false)
        );

        /// <summary>
        /// Set to true when the expander opens; nothing in this class sets it back to false.
        /// </summary>
        public bool IsAcknowledged
        {
            get { return (bool)GetValue(IsAcknowledgedProperty); }
            set { SetValue(IsAcknowledgedProperty, value); }
        }
        #endregion

        /// <summary>
        /// The flag is read only in OnHeaderPropertyChanged, so it must be set before the new
        /// item's Header is assigned to have any effect.
        /// </summary>
        public static void IsNewContactAdded(bool newContact)
        {
            m_isNewContactAdded = newContact;
        }
        /// <summary>
        /// Constructor with default properties.
        /// </summary>
        public ListItemUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Determines whether the Visual object is HeaderUserControl and updates
        /// the background accordingly.
        /// </summary>
        /// <param name="sender">Listview item</param>
        /// <param name="e">Old and new value of the Header Property</param>
        public static void OnHeaderPropertyChanged(
            object sender,
            DependencyPropertyChangedEventArgs e)
        {
            ListItemUserControl item = sender as ListItemUserControl;
            if (item == null)
            {
                return;
            }

            // The expander shows the new value directly, and the checks below read the Header
            // property, which already holds that same value.
            item.expander.Header = e.NewValue;

            // GetType equality matches only these exact classes, not subclasses; any other header
            // type leaves the current background fill unchanged.
            if (item.Header.GetType() == typeof(VContactHeaderUserControl))
            {
                item.background.Fill = Customization.SMSVCCExpanderHeaderBG;  
            }
            else if (item.Header.GetType() == typeof(ContactHeaderUserControl))
            {
                item.background.Fill = Customization.SMSContactHeaderBG; 
            }
            else if (item.Header.GetType() == typeof(GroupHeaderUserControl))
            {
                item.background.Fill = Customization.SMSGroupHeaderBG;
            }

            // Expand new added contacts / groups.
            if (m_isNewContactAdded)
            {
                item.expander.IsExpanded = true;
                item.expander.BringIntoView();
                // Cleared here so the flag expands a single item; items whose Header changes later
                // are not expanded by it.
                m_isNewContactAdded = false;
            }
        }

        /// <summary>
        /// Updates the background when the state of the message changes.
        /// A delivered message gets a fully opaque background.
        /// </summary>
        /// <param name="sender">An instance of ListViewItem</param>
        /// <param name="e">Old and new value of MessageStatus</param>
        public static void OnSMSStatusPropertyChanged(
            object sender,
            DependencyPropertyChangedEventArgs e)
        {
            ListItemUserControl item = sender as ListItemUserControl;
            if (item == null)
                return;

            SmsStatus status = (SmsStatus)e.NewValue;
            // Both branches set the same fill, and only the delivered state sets opacity to 1. No
            // branch lowers opacity again, so an item that was once delivered stays opaque after
            // any later status change.
            if (status == SmsStatus.DeliveredSuccessfully) // Message is delivered
            {
                item.background.Fill = Customization.SMSMessageHeaderBG;
                item.background.Opacity = 1;
            }
            else
            {
                item.background.Fill = Customization.SMSMessageHeaderBG;
            }     
        }

        /// <summary>
        /// Gets fired when the Body Property of the ListItemUserControl is changed 
        /// </summary>
        /// <param name="sender">An instance of ListViewItem</param>
        /// <param name="e">Old and new value of the Body Property</param>
        public static void OnBodyPropertyChanged(
            object sender,
            DependencyPropertyChangedEventArgs e)
        {
            ListItemUserControl item = sender as ListItemUserControl;
            // Body goes straight into the expander content, so the visual must not already be the
            // child of another element.
            item.expander.Content = e.NewValue;
        }

        /// <summary>
        /// Determines what should happen when the user expandes an
        /// expander.
        /// </summary>
        /// <param name="sender">An instance of Expander.</param>
        /// <param name="e">Additional information.</param>
        private void expander_Expanded(
            object sender,
            RoutedEventArgs e)
        {
            Expander expander = sender as Expander;
            expander.BringIntoView();
            IsAcknowledged = true;

        }

        private void expander_Click(object sender, RoutedEventArgs e)
        {
            // Clicks bubble up from controls inside the expander. Only a Button whose Tag is the
            // string "ExpandWhenEditClicked", compared case-sensitively, opens and scrolls the
            // expander; every other click is ignored.
            Button button = e.OriginalSource as Button;
            if (button == null)
            {
                return;
            }

            string tag = button.Tag as string;
            if (tag == null)
            {
                return;
            }

            if (tag.Equals("ExpandWhenEditClicked"))
            {
                expander = sender as Expander;
                expander.IsExpanded = true;
                expander.BringIntoView();
            }
        }

    }
}
