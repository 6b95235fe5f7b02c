using Xunit;

namespace Seldetro.Tests
{
    /// <summary>The milking terminal, from the side menu's Milking, against farm.json's Parlour 1.</summary>
    public sealed class MilkingTests : PhoneTest
    {
        /// <summary>Side menu, Milking, Parlour 1 opened.</summary>
        private void OpenParlour()
        {
            StartAndLogIn();
            Do("home");
            Do("row list_view 2");
            Do("row milkingmenu_list 1");
        }

        [Fact]
        public void MilkingMenuListsTheParloursAndBackReturnsToTheMainMenu()
        {
            OpenParlour();

            Assert.Contains("#1 \"Parlour 1\"\n          #2 \"MilkingMenu_Terminal\"\n          #3 \"MilkingMenu_MilkingEffectiveness\"", Phone.Screen());
            Do("tap backButton");
            WaitFor(() => Phone.Screen().Contains("<MenuView>") && !Phone.Screen().Contains("<MilkingMenuView>"), "the main menu");
        }
    }
}
