/*
 * Names six separator positions, valued 0 to 5 in declared order.
 */
namespace Calvalin.Mbm.Converters
{
    internal enum ContextMenuSeparator
    {
        MessageFirstSeparator,
        MessageSecondSeparator,
        Contact,
        Group,
        SearchFirstSeparator,
        SearchSecondSeparator
    }
}
