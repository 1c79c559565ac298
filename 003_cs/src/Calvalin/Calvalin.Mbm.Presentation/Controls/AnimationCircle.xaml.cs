/*
 * Registers three dependency properties on a user control: a background opacity, a background
 * brush and a running flag. Markup, styles and bindings can then set them, and the code-behind
 * attaches no change callbacks to any of them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Calvalin.Mbm.Controls
{
    /// <summary>
    /// Interaction logic for AnimationCircle.xaml
    /// </summary>
    public partial class AnimationCircle : UserControl
    {
        public static readonly DependencyProperty BgOpacityProperty =
            DependencyProperty.Register("BgOpacity", typeof(double), typeof(AnimationCircle), new UIPropertyMetadata(0.0d));

        /// <summary>
        /// Brushes.White is a shared frozen brush, so every instance starts with the same default
        /// object until a brush is assigned.
        /// </summary>
        public static readonly DependencyProperty BgColorProperty =
            DependencyProperty.Register("BgColor", typeof(Brush), typeof(AnimationCircle), new UIPropertyMetadata(Brushes.White));

        public static readonly DependencyProperty IsRunningProperty =
            DependencyProperty.Register("IsRunning", typeof(bool), typeof(AnimationCircle), new UIPropertyMetadata(false));

        public AnimationCircle()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Bindings and XAML set dependency properties through SetValue directly and skip these
        /// wrappers, so logic added here would not run for those callers.
        /// </summary>
        public double BgOpacity
        {
            get
            { return (double)GetValue(BgOpacityProperty); }
            set
            { SetValue(BgOpacityProperty, value); }
        }

        public Brush BgColor
        {
            get
            { return (Brush)GetValue(BgColorProperty); }
            set
            { SetValue(BgColorProperty, value); }
        }

        public bool IsRunning
        {
            get
            { return (bool)GetValue(IsRunningProperty); }
            set
            { SetValue(IsRunningProperty, value); }
        }
    }
}
