/*
 * Code-behind that only loads the XAML of the language selection user control.
 */
using System.Windows;
using System.Windows.Controls;

namespace Calvalin.Mbm.Controls
{
    /// <summary>
    /// Interaction logic for SelectLanguageUserControl.xaml
    /// </summary>
    public partial class SelectLanguageUserControl : UserControl
    {
        public SelectLanguageUserControl()
        {
            InitializeComponent();
        }
    }
}
