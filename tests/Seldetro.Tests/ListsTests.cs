using System.Linq;
using Android.Widget;
using MvvmCross;
using Seldetro.Core.Interfaces;
using Xunit;

namespace Seldetro.Tests
{
    /// <summary>The animal, culled and group lists, search, adding a cow or a group, and quick sort, on the active farm.</summary>
    public sealed class ListsTests : PhoneTest
    {
        private int Suggestions => (Phone.Find("search_src_text") as AutoCompleteTextView)?.Adapter?.Count ?? 0;

        /// <summary>A toolbar item or a suggestion: not a shown view or row, so Do can't wait for it.</summary>
        private void Run(string command)
        {
            Assert.True(Phone.Execute(command));
            Phone.RunUntilIdle();
        }

        [Fact]
        public void SearchFindsTheFarmsAnimalsAndAPickClosesIt()
        {
            StartAndLogIn(ActiveFarmFixture.Ip);

            Run("tap action_search");
            Do("type search_src_text 10");
            Assert.Equal(6, Suggestions);
            Assert.Contains("\"106(GM-106)\"", Phone.Screen());

            Do("type search_src_text zzz");
            Assert.Equal(0, Suggestions);

            Do("type search_src_text 101");
            Run("row search_src_text 1");
            Assert.Null(Phone.Find("search_src_text"));
        }

        [Fact]
        public void QuickSortSendsThePickedAnimalToThePickedPen()
        {
            StartAndLogIn(ActiveFarmFixture.Ip);

            Run("tap action_quick_sort");
            Assert.False(Phone.Find("btn_save").Enabled);
            Do("type quicksort_animals_autoCompleteTextView 10");
            Run("row quicksort_animals_autoCompleteTextView 2");
            Run("row quicksort_select_yard 2");
            Do("tap btn_save");

            WaitFor(() => Phone.Find("btn_save") == null, "quick sort closed");
            var report = Mvx.IoCProvider.Resolve<IDataService>().GetSortingReport(0, 1000).Result.Data;
            Assert.Equal("Pen B (treatment)", report.Rows.Single(r => r.AnimalIdCalculation == "102").SortingPenCalculation);
        }
    }
}
