/*
 * Code-behind for a WPF user control; the constructor only loads the content declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

using Calvalin.Mbm.Debug.Windows;

namespace Calvalin.Mbm.Debug.UserControls
{
    /// <summary>
    /// Interaction logic for MainUserControl.xaml
    /// </summary>
    public partial class MainUserControl
    {
        public MainUserControl()
        {
            InitializeComponent();
        }
    }
}
