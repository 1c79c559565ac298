/*
 * Walks the model's SIM toolkit menu. The top menu has two items. Selecting one starts a request
 * that the modem answers through SendSimToolkitItems, a title followed by the items, and that
 * answer replaces the menu with a submenu. Back ends the pending request, and Cancel returns to
 * the top menu with an empty menu title.
 */
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Model;
using Calvalin.Mbm.ModelComponent;
using Xunit;

namespace Calvalin.Mbm.Tests.WirelessManager
{
    public class SimToolkitTests
    {
        public SimToolkitTests()
        {
            TestEnvironment.Use();
        }

        [Fact]
        public void MenuSelectBackAndCancel()
        {
            IWirelessManagerModel model = WirelessManagerFixture.Model;
            Assert.True(model.SimToolkit.IsMenuAvailable);
            Assert.Equal("Calvalin Mobile", model.SimToolkit.ToolkitTitle);
            Assert.Equal(new[] { "Services", "Account" }, model.SimToolkit.Menu.ConvertAll(i => i.Name));

            model.SimToolkit.SelectedItem = model.SimToolkit.Menu[0];
            // Selecting an item starts a request at once. IsRequestInProgress only exists on
            // SimToolkitComponent, hence the cast.
            Assert.True(((SimToolkitComponent)model.SimToolkit).IsRequestInProgress);
            // The first argument becomes MenuTitle and the rest become the menu items, in order.
            WirelessManagerFixture.Modem.SendSimToolkitItems("Services", "Balance", "Top up");
            Assert.Equal("Services", model.SimToolkit.MenuTitle);
            Assert.Equal(new[] { "Balance", "Top up" }, model.SimToolkit.Menu.ConvertAll(i => i.Name));

            model.SimToolkit.SelectedItem = model.SimToolkit.Menu[1];
            model.SimToolkit.Execute(ToolkitCommands.BackCommand);
            // Back is only checked for ending the request. The menu after Back is not asserted.
            Assert.False(((SimToolkitComponent)model.SimToolkit).IsRequestInProgress);

            model.SimToolkit.Execute(ToolkitCommands.CancelCommand);
            Assert.Equal(string.Empty, model.SimToolkit.MenuTitle);
            Assert.Equal(new[] { "Services", "Account" }, model.SimToolkit.Menu.ConvertAll(i => i.Name));
        }
    }
}
