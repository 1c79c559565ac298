/*
 * Tray menu window whose code-behind only loads its XAML; the base type comes from the other
 * partial declaration, since none is named here.
 */
using System.Windows;
using System.Windows.Controls;
using Calvalin.Mbm.Customization;
using Calvalin.Mbm.Debug;

namespace Calvalin.Mbm.Customization.Windows
{
    /// <summary>
    /// Defines the <see cref="TrayMenuWindow"/> class.
    /// </summary>
    public partial class TrayMenuWindow
    {
        public TrayMenuWindow()
        {
            InitializeComponent();
        }
    }
}
