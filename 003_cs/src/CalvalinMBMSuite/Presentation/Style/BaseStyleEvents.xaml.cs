/*
 * Code-behind for a resource dictionary that keeps a list box styled as radio buttons from ending
 * up with no selection.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace Calvalin.Mbm.Presentation
{
    public partial class BaseStyleEvents : ResourceDictionary
    {
        private void radioButtonList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListBox lb = sender as ListBox;

            if (lb != null)
            {
                object dataContext = lb.SelectedItem;

                // Runs only when the selection has become empty; switching to another item leaves
                // SelectedItem set, so the change passes through.
                if (dataContext == null && e.RemovedItems.Count >= 1)
                {
                    //This is a workaround to disallow unchecking of radiocontrol
                    lb.SelectedItem = e.RemovedItems[0];
                }
            }
        }
    }

}
