/*
 * Checks how the API services turn the home page's route table into request URLs and query
 * arguments without any network. The fixture's fake login service hands out the route table, and
 * the fake HTTP service records what each call would send. Each test fills the table through
 * HomePage, calls a service method directly and inspects the captured ApiData and arguments.
 */
using System.Collections.Generic;
using Seldetro.Core.Attributes;
using Seldetro.Core.Models.DataFetcher;
using Seldetro.Core.Services.ApiServices;
using Xunit;

namespace Seldetro.Tests
{
    [Collection("Mvx")]
    public class RoutingTests
    {
        private readonly AppFixture _app;
        private ApiData _sentApi;
        private Dictionary<string, string> _sentArgs;

        public RoutingTests(AppFixture app)
        {
            _app = app;
            // xUnit builds a new instance for each test while the fixture is shared, and On keeps
            // only the latest answer per name, so these handlers always write into the running
            // test's fields.
            _app.Http.On("PutAsync", a => { _sentApi = (ApiData)a[0]; return null; });
            _app.Http.On("GetAsync", a => { _sentApi = (ApiData)a[0]; _sentArgs = (Dictionary<string, string>)a[1]; return null; });
        }

        private void HomePage(params (string Name, string Method, string Path)[] routes)
        {
            var table = new List<HomePageResultModel>();
            foreach (var route in routes)
                table.Add(new HomePageResultModel { Name = route.Name, Method = route.Method, ControllerPath = route.Path });
            // The route table is the value of the login service's HomePageUrl property, which the
            // fake sees as a call to get_HomePageUrl.
            _app.Login.On("get_HomePageUrl", _ => table);
        }

        [Fact]
        public void RouteIsPickedByNameAndMethodAndFilledInOrder()
        {
            // Only the third row matches both the name and the method, so 7 and 42 fill the
            // placeholders in order, and the path's leading api segment is not repeated after the
            // base URL.
            HomePage(("AnimalEvents", "Put", "api/v1/wrong/{a}/{b}"),
                     ("AnimalEvent", "Delete", "api/v1/wrong/{a}/{b}"),
                     ("AnimalEvent", "Put", "api/v1/therapies/{animalId}/events/{eventId}"));

            new CowCardApiService().EditEvent(7, 42, null);

            Assert.Equal(AppFixture.BaseUrl + "/v1/therapies/7/events/42", _sentApi.Url);
        }

        [Fact]
        public void MethodMatchIsCaseSensitiveAndNoMatchGivesBaseUrl()
        {
            // PUT differs from Put only in case and matches nothing, so the request goes to the
            // bare base URL.
            HomePage(("AnimalEvent", "PUT", "api/v1/animals/{animalId}/events/{eventId}"));

            new CowCardApiService().EditEvent(7, 42, null);

            Assert.Equal(AppFixture.BaseUrl, _sentApi.Url);
        }

        [Theory]
        [InlineData(null, "", "limit=50")]
        [InlineData("Dim>5", "-Dim", "limit=50&sort=-Dim&filter=Dim>5")]
        public void ReportQuerySendsLimitAlwaysAndSortFilterOnlyWhenSet(string filter, string sort, string expected)
        {
            HomePage(("GroupAnimals", "Get", "api/v1/groups/{groupId}/animals"));

            new GroupCardApiService().GetAllGroupAnimalsBreeding(3, filter, 50, sort);

            Assert.Equal(AppFixture.BaseUrl + "/v1/groups/3/animals", _sentApi.Url);
            // The query is rebuilt in the arguments' enumeration order, so the expected string
            // also checks that limit comes first, then sort, then filter; a null filter and an
            // empty sort are left out.
            var query = new List<string>();
            foreach (var pair in _sentArgs)
                query.Add(pair.Key + "=" + pair.Value);
            Assert.Equal(expected, string.Join("&", query));
        }
    }
}
