/*
 * Code-behind for a customization editor whose handlers edit the project's selected branding:
 * images, the logo, IMSI network references and operators. Each handler reaches the project by
 * casting DataContext to CustomizationManager, so it must be set before any button is clicked.
 */
using System.Windows;
using Calvalin.Mbm.Model;
using Calvalin.Mbm.ModelObject;
using Calvalin.Mbm.ModelObject.Customization;

namespace Calvalin.Mbm.Customization.Windows
{
    /// <summary>
    /// Interaction logic for CustomizationWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private Branding SelectedBranding
        {
            // The selection is read on every access, so each handler acts on the branding selected
            // at click time.
            get { return ((CustomizationManager)DataContext).Project.SelectedBranding; }
        }

        private void OnChangeImageClick(object sender, RoutedEventArgs e)
        {
            // The clicked element's DataContext is used as the property to change, so the button
            // must sit in a template bound to a CustomizationProperty.
            SelectedBranding.UpdateImage((CustomizationProperty)((FrameworkElement)sender).DataContext);
        }

        private void OnChangeLogoClick(object sender, RoutedEventArgs e)
        {
            SelectedBranding.UpdateLogo();
        }

        private void OnAddNetworkClick(object sender, RoutedEventArgs e)
        {
            int mcc;
            int mnc;
            // A network is added only when both boxes parse as integers; for example, MCC "240"
            // with MNC "x" is ignored without notice.
            if (int.TryParse(mccBox.Text, out mcc) && int.TryParse(mncBox.Text, out mnc))
            {
                ImsiRef imsiRef = ModelObjectFactory.Create<ImsiRef>();
                imsiRef.MCC = mcc;
                imsiRef.MNC = mnc;
                // IsChecked is a nullable bool, so comparing it with true turns both unchecked and
                // indeterminate into false.
                imsiRef.HasThreeLetterMNC = threeDigitMncBox.IsChecked == true;
                SelectedBranding.AddImsiRef(imsiRef);
            }
        }

        private void OnRemoveNetworkClick(object sender, RoutedEventArgs e)
        {
            SelectedBranding.RemoveImsiRef(networkList.SelectedItem as ImsiRef);
        }

        private void OnAddOperatorClick(object sender, RoutedEventArgs e)
        {
            ((CustomizationManager)DataContext).Project.AddOperator(operatorNameBox.Text, operatorFolderBox.Text);
        }
    }
}
