/*
 * Code-behind for an SMS notification control that tracks two flags as bool dependency properties,
 * both false by default, and raises a bubbling MessageClicked routed event. Pointer hover clears
 * IsTimerActive, while leaving, loading and a binding target update set it again. Completing the
 * fade-out animation sets IsFadeOutCompleted, and a left button press raises MessageClicked.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System;
using Calvalin.Mbm.Message;


namespace Calvalin.Mbm.Modem.UserControls
{
    /// <summary>
    /// Interaction logic for SmsNotificationControl.xaml
    /// </summary>
    public partial class SmsNotificationControl : UserControl
    {
        public static readonly DependencyProperty IsTimerActiveProperty =
            DependencyProperty.Register("IsTimerActive", typeof(bool), typeof(SmsNotificationControl), new UIPropertyMetadata(false));
        
         public static readonly DependencyProperty IsFadeOutCompletedProperty =
            DependencyProperty.Register("IsFadeOutCompleted", typeof(bool), typeof(SmsNotificationControl), new UIPropertyMetadata(false));

        public static readonly RoutedEvent MessageClickedEvent =   
            EventManager.RegisterRoutedEvent("MessageClicked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SmsNotificationControl));

        public SmsNotificationControl()
        {
            InitializeComponent();
        }
        public bool IsTimerActive
        {
            get { return (bool)GetValue(IsTimerActiveProperty); }
            set { SetValue(IsTimerActiveProperty, value); }
        }

        public bool IsFadeOutCompleted
        {
            get { return (bool)GetValue(IsFadeOutCompletedProperty); }
            set { SetValue(IsFadeOutCompletedProperty, value); }
        }

        /// <summary>
        /// Wraps the routed event with AddHandler and RemoveHandler, so handlers on this control or
        /// any ancestor receive it as it bubbles up.
        /// </summary>
        public event RoutedEventHandler MessageClicked
        {
            add { AddHandler(MessageClickedEvent, value); }
            remove { RemoveHandler(MessageClickedEvent, value); }
        }

        #region EventHandlers

        private void msgControl_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Set false here and true on leave, so while the pointer rests on the control the flag
            // stays false.
            IsTimerActive = false;
        }

        private void msgControl_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            IsTimerActive = true; 
        }

        /// <summary>
        /// TargetUpdated fires only for bindings marked NotifyOnTargetUpdated; new bound content
        /// turns the flag back on.
        /// </summary>
        private void msgControl_TargetUpdated(object sender, DataTransferEventArgs e)
        {
            IsTimerActive = true;
        }
        
        private void msgControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            IsTimerActive = true;
        }

        private void FadeOutAnimation_Completed(object sender, EventArgs e)
        {
            IsFadeOutCompleted = true;
        }

        private void msgControl_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The args are constructed with msgControl's Tag as their source argument, tying the
            // click to whatever object that tag holds.
            RaiseEvent(new RoutedEventArgs(MessageClickedEvent, msgControl.Tag));
        }
        #endregion

    }
}
