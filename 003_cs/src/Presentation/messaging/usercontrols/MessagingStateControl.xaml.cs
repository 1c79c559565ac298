/*
 * Code-behind that only loads the markup for a messaging state display.
 */
using System.Windows;
using System.Windows.Controls;

namespace Calvalin.Mbm.Messaging.UserControls
{
	/// <summary>
	/// Interaction logic for MessagingStateControl.xaml
	/// </summary>
	public partial class MessagingStateControl : UserControl
	{
		#region Constructor
		public MessagingStateControl()
		{
			this.InitializeComponent();
		}
		#endregion
	}
}
