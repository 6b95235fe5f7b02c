/*
 * Runs HttpService.GetAsync against LocalServer, whose handler answers each request with a status
 * code and a body. One test maps status and body onto WebResult. Another has the handler answer 0
 * with no body and expects a gateway time-out. A third answers 401 until the login service has
 * refreshed the token, then expects exactly one retry. Each test builds its own service from a
 * fake ILoginService and the container's ILogService. The Mvx collection keeps these tests from
 * running in parallel with the collection's other tests.
 */
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using MvvmCross;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Reports;
using Seldetro.Core.Models.System;
using Seldetro.Core.Services;
using Xunit;

namespace Seldetro.Tests
{
    [Collection("Mvx")]
    public class HttpServiceTests
    {
        /// <summary>
        /// The payload sits under "Result", the item key the tests pass to GetAsync.
        /// </summary>
        private const string Body = "{\"Result\":{\"ReportId\":5,\"IsFavorite\":true}}";

        private static ApiData Api(string url) => new ApiData(url, true, true, false, "Reports", SpecialApiLoggingType.LimitedLog);

        private static HttpService Service(Fake<ILoginService> login) =>
            new HttpService(login.Object, Mvx.IoCProvider.Resolve<ILogService>());

        /// <summary>
        /// 200 gives data and no error. 404 gives neither an error nor data. 400 is an error whose
        /// message is the raw body, yet the body's data is still read, so ReportId is 5.
        /// </summary>
        [Theory]
        [InlineData(200, false, true)]
        [InlineData(404, false, false)]
        [InlineData(400, true, true)]
        public async Task StatusAndBodyBecomeWebResult(int status, bool hasError, bool hasData)
        {
            using var server = new LocalServer(_ => (status, Body));

            var result = await Service(Fake<ILoginService>.New()).GetAsync<ReportIsFavouriteResponse>(Api(server.Url), itemKey: "Result");

            Assert.Equal((HttpStatusCode)status, result.StatusCode);
            Assert.Equal(hasError, result.HasError);
            Assert.Equal(hasError ? Body : null, result.ErrorMessage);
            Assert.Equal(hasData ? 5 : (int?)null, result.Data?.ReportId);
        }

        [Fact]
        public async Task TimeOutGivesGatewayTimeout()
        {
            // The handler answers 0 with no body, and the service is expected to report that as a
            // 504 with the message "time-out".
            using var server = new LocalServer(_ => (0, null));

            var result = await Service(Fake<ILoginService>.New()).GetAsync<ReportIsFavouriteResponse>(Api(server.Url));

            Assert.True(result.HasError);
            Assert.Equal(HttpStatusCode.GatewayTimeout, result.StatusCode);
            Assert.Equal("time-out", result.ErrorMessage);
        }

        [Fact]
        public async Task UnauthorizedRefreshesTokenAndRetriesOnce()
        {
            // The lambdas capture this variable, so the token header changes once the refresh has
            // run.
            var token = "old";
            var login = Fake<ILoginService>.New()
                .On("get_HasAccessToken", _ => true)
                .On("get_AccessToken", _ => new TokenModelWrapper(token, TokenType.Bearer))
                .On("ValidateAndRefreshToken", a => { Assert.True((bool)a[0]); token = "new"; return Task.FromResult(true); });
            var sent = new List<string>();
            using var server = new LocalServer(request =>
            {
                var auth = request.Headers["Authorization"];
                // The handler may run on another thread, so the list is guarded while the test
                // later reads it.
                lock (sent) sent.Add(auth);
                return auth == "Bearer new" ? (200, "{\"Result\":{\"ReportId\":9}}") : (401, Body);
            });

            var result = await Service(login).GetAsync<ReportIsFavouriteResponse>(Api(server.Url), itemKey: "Result");

            // Exactly two requests were sent, the old token and then the new one, so the service
            // retried only once.
            Assert.Equal(new[] { "Bearer old", "Bearer new" }, sent);
            Assert.Equal(HttpStatusCode.OK, result.StatusCode);
            Assert.Equal(9, result.Data.ReportId);
        }
    }
}
