/*
 * Tests how DataService reads the report list from the cache and keeps favourites. The constructor
 * runs again for every test and writes the same three reports under the AllReportsl cache key: key
 * 1 with no category, key 2 a favourite and key 3 not a favourite. Keys returns the keys that
 * GetAllReports gives back, either all reports or favourites only.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Reports;
using Seldetro.Core.Models.Reports.Enums;
using Seldetro.Core.Services;
using Xunit;

namespace Seldetro.Tests
{
    [Collection("Mvx")]
    public class DataServiceTests
    {
        private readonly AppFixture _app;

        public DataServiceTests(AppFixture app)
        {
            _app = app;
            CacheHelper.InsertObject("AllReportsl", new WebResult<List<ReportHeaderModel>>
            {
                Data = new List<ReportHeaderModel>
                {
                    new ReportHeaderModel { Key = 1, Category = ReportCategory.Null, IsFavorite = true },
                    new ReportHeaderModel { Key = 2, Category = ReportCategory.Health, IsFavorite = true },
                    new ReportHeaderModel { Key = 3, Category = ReportCategory.Milk, IsFavorite = false },
                }
            }).Wait();
        }

        private static async Task<int[]> Keys(bool favoriteOnly) =>
            (await new DataService().GetAllReports(favoriteOnly)).Data.Select(r => r.Key).ToArray();

        [Fact]
        public async Task CachedReportsDropNoCategory()
        {
            // Key 1 is dropped because its category is Null, even though it is a favourite.
            Assert.Equal(new[] { 2, 3 }, await Keys(false));
        }

        [Theory]
        [InlineData(false, new[] { 2 })]
        [InlineData(true, new[] { 2, 3 })]
        public async Task FavouriteIsCachedOnlyWhenServerSucceeds(bool serverOk, int[] expectedFavourites)
        {
            // The faked PutAsync returns an error when serverOk is false. On success, report 3
            // joins the cached favourites, giving 2 and 3. On error the favourites stay at just 2.
            _app.Http.On("PutAsync", _ => Task.FromResult(new WebResult<ReportIsFavouriteResponse>
            {
                HasError = !serverOk,
                Data = new ReportIsFavouriteResponse { ReportId = 3, IsFavorite = true }
            }));

            await new DataService().SetReportIsFavorite(3, true);

            Assert.Equal(expectedFavourites, await Keys(true));
        }
    }
}
