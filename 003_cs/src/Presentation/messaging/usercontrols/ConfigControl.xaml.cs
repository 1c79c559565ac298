/*
 * Moves keyboard focus onto one of two checkboxes when that checkbox becomes visible. Each
 * visibility handler passes a Focus call to the framework's main-thread helper.
 */
using System.Windows;
using System.Windows.Controls;
using System.Threading;

namespace Calvalin.Mbm.Messaging.UserControls
{
	/// <summary>
	/// Interaction logic for ConfigControl.xaml
	/// </summary>
	public partial class ConfigControl : UserControl
	{

		#region Constructor
		public ConfigControl()
		{
			this.InitializeComponent();
		}
		#endregion

        #region OnVisibleChanged handlers

        private void OnServiceCenterNumberCheckboxIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only the change to visible (NewValue true) acts. Hiding the checkbox leaves focus
            // where it is.
            if ((bool)e.NewValue)
            {
                MbmFramework.Thread.ExecuteOnMainThread(
                    delegate
                    {
                        useServiceCenterNumberCheckbox.Focus();
                    }
                    );
            }
        }

        private void OnDeliveryReportCheckboxIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Uses the same rule as the service-centre handler: only becoming visible queues the
            // focus call.
            if ((bool)e.NewValue)
            {
                MbmFramework.Thread.ExecuteOnMainThread(
                    delegate
                    {
                        deliveryReportCheckbox.Focus();
                    }
                    );
            }
        }

        #endregion
    }
}
