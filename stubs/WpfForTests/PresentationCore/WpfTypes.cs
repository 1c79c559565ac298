// Stand-in for WPF's PresentationCore, for the test run under Mono only, where WPF is absent. The models and
// components hold fields of a few WPF types (the message classes' FlowDirection, the customization classes'
// brushes, images, font weights and visibilities); Mono cannot load a class whose field type it cannot find, so this assembly
// declares those types, empty, and nothing else: code that really uses WPF still fails here. It is copied beside
// the tests; the programs and the library build and run against the real WPF.

namespace System.Windows
{
    public enum FlowDirection
    {
        LeftToRight,
        RightToLeft
    }

    public enum Visibility
    {
        Visible,
        Hidden,
        Collapsed
    }

    public struct FontWeight
    {
        private int mWeight;
    }
}

namespace System.Windows.Media
{
    public abstract class Brush
    {
    }

    public abstract class ImageSource
    {
    }

    public class VisualBrush : Brush
    {
    }
}
