using System.Linq;
using Xunit;

namespace Seldetro.Tests
{
    /// <summary>The milking terminal, from the side menu's Milking, against farm.json's Parlour 1.</summary>
    public sealed class MilkingTests : PhoneTest
    {
        /// <summary>Side menu (opened unless open), Milking, Parlour 1 opened.</summary>
        private void OpenParlour()
        {
            if (Phone.Find("list_view") == null)
            {
                Do("home");
            }

            Do("row list_view 2");
            Do("row milkingmenu_list 1");
        }

        /// <summary>Parlour 1's milking points, opened from the milking menu.</summary>
        private void OpenMilkingPoints()
        {
            OpenParlour();
            Do("row milkingmenu_list 2");
            WaitFor(() => Phone.Screen().Contains("[paired_points_recycler] MvxRecyclerView 2 rows"), "the paired points");
        }

        private void Menu(string title)
        {
            var n = Phone.Screen().Split('\n').Single(l => l.StartsWith("menu: ")).Split(", ").ToList().FindIndex(i => i.EndsWith($"\"{title}\"")) + 1;
            Assert.True(Phone.Execute($"menu {n}"), $"No menu item {title}");
            Phone.RunUntilIdle();
        }

        [Fact]
        public void MilkingMenuListsTheParloursAndBackReturnsToTheMainMenu()
        {
            StartAndLogIn();
            OpenParlour();

            Assert.Contains("#1 \"Parlour 1\"\n          #2 \"MilkingMenu_Terminal\"\n          #3 \"MilkingMenu_MilkingEffectiveness\"", Phone.Screen());
            Do("tap backButton");
            WaitFor(() => Phone.Screen().Contains("<MenuView>") && !Phone.Screen().Contains("<MilkingMenuView>"), "the main menu");
        }

        [Fact]
        public void MilkingPointsShowPairedAndFreePointsTheFilterAndTheFlyout()
        {
            StartAndLogIn();
            OpenMilkingPoints();

            Assert.Contains("[not_paired_points_recycler] MvxRecyclerView 2 rows\n          #1 \"3\"\n          #2 \"4\"", Phone.Screen());
            Assert.Contains("#1 \"1\" \"101\"\n          #2 \"2\" \"104\"", Phone.Screen());
            Do("tap filter");
            Assert.Contains("[paired_points_recycler] MvxRecyclerView 1 rows\n          #1 \"2\" \"104\"", Phone.Screen());
            Do("tap filter");
            Assert.Contains("[paired_points_recycler] MvxRecyclerView 2 rows", Phone.Screen());

            Do("tap info");
            Assert.Equal("AllMilkingPoints_Flyout_Title", Text("FlyoutView_TvHeader"));
        }

        [Fact]
        public void StationRinsingIsKeptByTheFarmServer()
        {
            StartAndLogIn();
            OpenMilkingPoints();
            Menu("AllTerminals_EnableRinsing");
            WaitFor(() => Phone.Screen().Contains("\"AllTerminals_DisableRinsing\""), "rinsing on");

            Do("home");
            Do("tap backButton");
            OpenMilkingPoints();

            Assert.Contains("\"AllTerminals_DisableRinsing\"", Phone.Screen());
            Menu("AllTerminals_DisableRinsing");
            WaitFor(() => Phone.Screen().Contains("\"AllTerminals_EnableRinsing\""), "rinsing off");
        }
    }
}
