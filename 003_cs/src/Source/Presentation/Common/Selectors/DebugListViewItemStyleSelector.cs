/*
 * Chooses a row style for each debug log entry shown in a ListView, based on which block produced
 * the entry. WPF calls SelectStyle once per item container, and the style is looked up by resource
 * key starting from the owning ListView.
 */
using System.Windows;
using System.Windows.Controls;

namespace Calvalin.Mbm.Selectors
{
    public class DebugListViewItemStyleSelector : StyleSelector
    {
        public override Style SelectStyle(object item, DependencyObject container)
        {
            // ItemsControlFromItemContainer returns the ListView that owns this row, so
            // FindResource searches that view's resources and then its ancestors'.
            ListView view = ItemsControl.ItemsControlFromItemContainer(container) as ListView;
            Debug.DbgEvent dbgEvent = item as Debug.DbgEvent;
            Style itemContainerStyle = itemContainerStyle = (Style)view.FindResource("GuiItemRow");

            switch (dbgEvent.Block)
            {
                case Debug.Block.TPT:
                    itemContainerStyle = (Style)view.FindResource("TransportItemRow");
                    break;
                case Debug.Block.CORE:
                    itemContainerStyle = (Style)view.FindResource("CoreItemRow");
                    break;
                case Debug.Block.CAMAPP:
                    itemContainerStyle = (Style)view.FindResource("CoreAppItemRow");
                    break;
                case Debug.Block.CAMCMD:
                    itemContainerStyle = (Style)view.FindResource("CoreCmdItemRow");
                    break;
                // GENA and WMA entries share the API row style; any block not listed in the switch
                // falls back to GuiItemRow.
                case Debug.Block.GENA:
                case Debug.Block.WMA:
                    itemContainerStyle = (Style)view.FindResource("APIItemRow");
                    break;
                case Debug.Block.FWACC:
                    itemContainerStyle = (Style)view.FindResource("FwAccItemRow");
                    break;
                case Debug.Block.FWAPP:
                    itemContainerStyle = (Style)view.FindResource("FwAppItemRow");
                    break;
                default:
                    itemContainerStyle = (Style)view.FindResource("GuiItemRow");
                    break;
            }

            return itemContainerStyle;
        }

    }
}
