using System.Windows;
using System.Windows.Controls;

namespace Calvalin.Mbm.Controls
{
    /// <summary>
    /// Interaction logic for AnimationLine.xaml
    /// </summary>
    public partial class AnimationLine : UserControl
    {
        /// <summary>
        /// The code-behind only loads the XAML markup; it adds no properties or logic.
        /// </summary>
        public AnimationLine()
        {
            InitializeComponent();
        }
    }
}
