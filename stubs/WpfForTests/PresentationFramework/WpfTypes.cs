// Stand-in for WPF's PresentationFramework, for the test run under Mono only, where WPF is absent. A few
// components hold fields of WPF types (a window, the phone book's CollectionViewSource); Mono cannot load a class
// whose field type it cannot find, so this assembly declares those types, empty, and nothing else: code that
// really uses WPF still fails here. It is copied beside the tests; the programs and the library build and run
// against the real WPF.

namespace System.Windows
{
    public class Window
    {
    }
}

namespace System.Windows.Data
{
    public class CollectionViewSource
    {
    }
}
