/*
 * Sends JSON requests to remote APIs and turns every reply or exception into a WebResult, logging
 * each call. The GET, POST, PUT and DELETE methods all go through SendAsync. SendAsync builds a
 * new client carrying farm and client-type headers, appends query arguments and adds an
 * Authorization header taken from the login service. On a 401 it refreshes the token once under a
 * shared semaphore and resends. PostIMSAsync uses a separate client with Basic credentials built
 * from the farm id. Replies pass through HandleRequest, which deserializes, fills the result and
 * logs it, while exceptions go to HandleException.
 */
using System;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using Seldetro.Core.Attributes;
using System.Net.Http;
using MvvmCross;
using System.Threading;
using System.Threading.Tasks;
using System.Globalization;
using System.Diagnostics;
using System.Text;
using Seldetro.Core.Enums;
using System.Net;
using Seldetro.Core.Interfaces;
using System.Net.Http.Headers;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Helpers;
using Newtonsoft.Json;
namespace Seldetro.Core.Services
{
    /// <summary>
    /// Each call creates and disposes its own HttpClient, so the only state shared between
    /// concurrent calls is the semaphore and the two injected services.
    /// </summary>
    public class HttpService : IHttpService
    {
        #region Fields
        private readonly ILoginService _loginService;
        private readonly ILogService _logService;

        /// <summary>
        /// Header under which GetReverseProxyClient sends the login service's farm id on every
        /// SendAsync request.
        /// </summary>
        private readonly string RenrevelFarmId = "FarmId";
        private readonly string RenrevelClientTypeKey = "ClientType";
        private readonly string RenrevelClientTypeValue = "Mobile";
        /// <summary>
        /// Read back from the client's default headers before sending so the log entry can show it;
        /// GetHeaderValue yields an empty string when it is absent.
        /// </summary>
        private readonly string CorrelationIdHeader = "renrevel-client-correlationid";

        private readonly string AuthorizationHeaderKey = "Authorization";
        private readonly string JsonMediaType = "application/json";
        /// <summary>
        /// Error text placed in the WebResult when HandleException classifies a failure as a
        /// time-out.
        /// </summary>
        private readonly string TimeOutResponse = "time-out";
        /// <summary>
        /// Initial count of one lets only one token refresh run at a time among concurrent requests
        /// on this instance.
        /// </summary>
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1);
        #endregion

        public HttpService(ILoginService loginService, ILogService logService)
        {
            _loginService = loginService;
            _logService = logService;

            // The handler only writes log lines; connectivity changes do not alter how requests
            // are sent.
            CrossConnectivity.Current.ConnectivityTypeChanged += ConnectivityTypeChanged;
        }
        void ConnectivityTypeChanged(object sender, ConnectivityTypeChangedEventArgs e)
        {
            if (!e.IsConnected)
            {
                _logService.Info("CONNECTIVITY", "Connection lost");
                return;
            }

            _logService.Info("CONNECTIVITY", "Connection established");
        }

        #region Public Methods
        /// <summary>
        /// itemKey is not added to the URL; it is passed on as the path argument used when
        /// deserializing the reply.
        /// </summary>
        public Task<WebResult<T>> GetAsync<T>(ApiData apiData, Dictionary<string, string> args = null, string itemKey = null)
        {
            return SendAsync<EmpyWebResult, T>(apiData, HttpMethod.Get, args: args, path: itemKey);
        }

        public Task<WebResult<T>> PostAsync<TSend, T>(ApiData apiData, TSend objectToSend, string path = null)
        {
            return SendAsync<TSend, T>(apiData, HttpMethod.Post, objectToSend: objectToSend, path: path);
        }

        public Task<WebResult<T>> PutAsync<TSend, T>(ApiData apiData, TSend objectToSend = default(TSend), Dictionary<string, string> args = null, string path = null)
        {
            return SendAsync<TSend, T>(apiData, HttpMethod.Put, objectToSend: objectToSend, args: args, path: path);
        }

        public Task<WebResult<T>> DeleteAsync<T>(ApiData apiData, string path = null)
        {
            return SendAsync<EmpyWebResult, T>(apiData, HttpMethod.Delete, path: path);
        }

        public Task<WebResult<T>> DeleteAsync<TSend, T>(ApiData apiData, TSend objectToSend, string path = null)
        {
            return SendAsync<TSend, T>(apiData, HttpMethod.Delete, path: path);
        }

        /// <summary>
        /// Bypasses SendAsync: uses the Basic-auth client with no farm-id header, no query
        /// arguments and no 401 refresh, and exceptions are logged under the verb "POST_IMS".
        /// </summary>
        public async Task<WebResult<T>> PostIMSAsync<TSend, T>(ApiData apiData, TSend objectToSend, string path = null)
        {
            var result = new WebResult<T>();
            var stopWatch = Stopwatch.StartNew();
            string url = apiData.Url;

            try
            {
                using (var httpClient = GetImsClient())
                {
                    var requestReader = JsonHelper.SerializeObject(objectToSend);
                    var content = new StringContent(requestReader, Encoding.UTF8, JsonMediaType);
                    var currentRequestCorrelationId = this.GetHeaderValue(httpClient.DefaultRequestHeaders, CorrelationIdHeader);

                    using (var httpResponse = await httpClient.PostAsync(url, content).ConfigureAwait(false))
                    {
                        var responeseBody = await httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
                        HandleRequest(result, apiData, currentRequestCorrelationId, responeseBody, httpResponse, requestReader, url, stopWatch.ElapsedMilliseconds, path);
                    }
                }
            }
            catch (Exception ex)
            {
                HandleException(url, result, ex, "POST_IMS", stopWatch.ElapsedMilliseconds);
            }

            return result;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Shared pipeline for the verb methods; it never throws for request failures, since every
        /// exception is turned into a failed WebResult.
        /// </summary>
        private async Task<WebResult<T>> SendAsync<TSend, T>(ApiData apiData, HttpMethod method, TSend objectToSend = default(TSend), Dictionary<string, string> args = null, string path = null)
        {
            var result = new WebResult<T>();
            var stopWatch = Stopwatch.StartNew();
            string url = apiData.Url;
            HttpResponseMessage httpResponse = null;
            string requestBody = null;

            try
            {
                using (var httpClient = GetReverseProxyClient())
                {
                    // Example: args {a=1, b=2} turns apiData.Url into Url + "?a=1&b=2"; this full
                    // URL is also what the log shows.
                    var query = ArgsToString(args);
                    if (!string.IsNullOrEmpty(query))
                    {
                        url += query;
                    }

                    var httpRequest = CreateHttpRequestMessage(method, url, apiData);
                    // Only POST and PUT get a serialized body; for other verbs requestBody stays
                    // null, which also makes the retried clone body-less and keeps RequestBody out
                    // of the log.
                    if (method == HttpMethod.Post || method == HttpMethod.Put)
                    {
                        requestBody = JsonHelper.SerializeObject(objectToSend);

                        var stringContent = new StringContent(requestBody, Encoding.UTF8, JsonMediaType);
                        httpRequest.Content = stringContent;
                    }

                    var currentRequestCorrelationId = this.GetHeaderValue(httpClient.DefaultRequestHeaders, CorrelationIdHeader);

                    // ResponseContentRead buffers the whole body, so the client's 15-second
                    // timeout also covers downloading it.
                    httpResponse = await httpClient.SendAsync(httpRequest, HttpCompletionOption.ResponseContentRead).ConfigureAwait(false);

                    // At most one refresh and one resend happen; a second 401 falls through to
                    // HandleRequest as an ordinary failure. Calls whose ApiData clears
                    // HandleUnauthorized skip this step.
                    if (httpResponse.StatusCode == HttpStatusCode.Unauthorized && apiData.HandleUnauthorized)
                    {
                        // The wait sits outside the try so Release runs only after the semaphore
                        // was actually acquired.
                        await _semaphore.WaitAsync();
                        bool refreshToken;
                        try
                        {
                            refreshToken = await _loginService.ValidateAndRefreshToken(true);
                        }
                        finally
                        {
                            _semaphore.Release();
                        }

                        if (refreshToken)
                        {
                            // HttpClient does not send the same request message twice, so a clone
                            // is built; it rereads the tokens through BuildHttpRequest so the
                            // resend carries the refreshed one.
                            httpResponse = await httpClient.SendAsync(CloneHttpRequestMessage(httpRequest, apiData, requestBody));
                        }
                    }

                    // After a retry this reads the second response, not the original 401.
                    var responeseBody = await httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
                    HandleRequest(result, apiData, currentRequestCorrelationId, responeseBody, httpResponse, requestBody, url, stopWatch.ElapsedMilliseconds, path);
                }
            }
            catch (Exception ex)
            {
                // The verb text, such as "GET", is recorded in the failure result.
                HandleException(url, result, ex, method.ToString(), stopWatch.ElapsedMilliseconds);
            }
            finally
            {
                stopWatch.Stop();
                // Runs on both the success and exception paths, so the response is released even
                // when HandleRequest throws.
                httpResponse?.Dispose();
            }

            return result;
        }

        private HttpRequestMessage CreateHttpRequestMessage(HttpMethod method, string url, ApiData apiData)
        {
            var result = new HttpRequestMessage(method, url);

            BuildHttpRequest(result, apiData);

            return result;
        }

        private HttpRequestMessage CloneHttpRequestMessage(HttpRequestMessage httpRequest, ApiData apiData, string requestBody)
        {
            // The body gets fresh content from the same serialized text, since the sent content
            // may be disposed; a request without a body gets none.
            var result = new HttpRequestMessage(httpRequest.Method, httpRequest.RequestUri)
            {
                Content = requestBody == null ? null : new StringContent(requestBody, Encoding.UTF8, JsonMediaType)
            };

            BuildHttpRequest(result, apiData);

            return result;
        }

        /// <summary>
        /// The Authorization header is added only when the ApiData asks for auth and an access
        /// token exists; UseRefreshToken selects the refresh token instead of the access token.
        /// </summary>
        private void BuildHttpRequest(HttpRequestMessage result, ApiData apiData)
        {
            if (apiData.IsAuth && _loginService.HasAccessToken)
            {
                var authValue = apiData.UseRefreshToken ? _loginService.RefreshToken.GetFullToken() : _loginService.AccessToken.GetFullToken();
                result.Headers.Add(AuthorizationHeaderKey, authValue);
            }
        }

        /// <summary>
        /// Builds a failed result with default data and no request or response bodies.
        /// </summary>
        private void HandleException<T>(string url, WebResult<T> result, Exception ex, string verb, long time)
        {
            var isTimeOut = false;

            var taskCancelException = ex as TaskCanceledException;
            if (taskCancelException != null)
            {
                // A TaskCanceledException whose own token was never cancelled, or that wraps a
                // TimeoutException, comes from the 15-second client timeout rather than a caller
                // cancellation, so it is reported as a time-out.
                isTimeOut = !taskCancelException.CancellationToken.IsCancellationRequested || taskCancelException.InnerException is TimeoutException;
            }
            else if (ex.InnerException != null)
            {
                // For other exceptions a time-out is recognised only when the inner exception is a
                // WebException with Timeout status.
                var webEx = ex.InnerException as WebException;
                if (webEx != null)
                {
                    isTimeOut = webEx.Status == WebExceptionStatus.Timeout;
                }
            }

            HttpStatusCode? statusCode = null;
            if (isTimeOut)
                statusCode = HttpStatusCode.GatewayTimeout;

            // Example: a time-out gives error text "time-out" and status 504; any other exception
            // gives an empty error text and no status code.
            result.HandleFailure(default(T), isTimeOut ? TimeOutResponse : "", statusCode, null, null, url, verb, time);

            // While offline the exception is not passed to the log service, but the failure result
            // is still returned.
            if (CrossConnectivity.Current.IsConnected)
            {
                _logService.HandleException(ex);
            }
        }

        /// <summary>
        /// Each client gets its own handler with gzip and deflate decompression, a 15-second
        /// timeout, a JSON Accept header and the ClientType: Mobile header.
        /// </summary>
        private HttpClient InitClient()
        {
            var httpClientHandler = new HttpClientHandler
            {
                AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate
            };

            var client =
                new HttpClient(httpClientHandler)
                {
                    Timeout = new TimeSpan(0, 0, 15)
                };
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(JsonMediaType));
            client.DefaultRequestHeaders.Add(RenrevelClientTypeKey, RenrevelClientTypeValue);
            return client;
        }

        private HttpClient GetImsClient()
        {
            var farmId = _loginService.FarmId;
            // The farm id serves as both user name and password; a null farm id yields the
            // credentials ":".
            var basicToken = Convert.ToBase64String(Encoding.UTF8.GetBytes(farmId + ":" + farmId));
            var client = InitClient();
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", basicToken);
            return client;
        }

        private HttpClient GetReverseProxyClient()
        {
            var result = InitClient();
            result.DefaultRequestHeaders.Add(RenrevelFarmId, _loginService.FarmId);
            return result;
        }

        private string GetDateTimeNow()
        {
            // The en-US culture fixes the separators; the format keeps milliseconds and the local
            // UTC offset.
            var time = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz", new CultureInfo("en-US"));
            return "{ \"dateTime\" : \"" + time + "\" }";
        }

        private string GetCorrelationId()
        {
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Returns the first value stored under the key, or an empty string when the header is
        /// missing.
        /// </summary>
        private string GetHeaderValue(HttpRequestHeaders headers, string key)
        {
            var value = "";
            IEnumerable<string> curReqCorIdList;
            if (headers.TryGetValues(key, out curReqCorIdList))
            {
                value = curReqCorIdList.First();
            }

            return value;
        }

        /// <summary>
        /// Keys and values are inserted verbatim, so any URL escaping must already be done by the
        /// caller; a null or empty dictionary gives an empty string.
        /// </summary>
        private string ArgsToString(Dictionary<string, string> args)
        {
            string urlSufix = string.Empty;
            if (args != null)
            {
                int count = 0;
                foreach (var item in args)
                {
                    // count tracks position: "?" goes before the first pair and "&" after every
                    // pair except the last.
                    if (count == 0)
                    {
                        urlSufix += "?";
                    }

                    urlSufix += item.Key + "=" + item.Value;

                    if (count < args.Count - 1)
                    {
                        urlSufix += "&";
                    }

                    count++;
                }
            }

            return urlSufix;
        }

        /// <summary>
        /// Fills the result from a received response; 401 retries have already happened by the time
        /// this runs.
        /// </summary>
        private void HandleRequest<T>(WebResult<T> result, ApiData apiData, string currentRequestCorrelationId, string responeseBody, HttpResponseMessage httpResponse, string requestBody, string url, long time, string path = null)
        {
            T data = default(T);
            try
            {
                // A 404 counts as success with default data and no deserialization, so a missing
                // item yields an empty successful result.
                if (httpResponse.StatusCode == System.Net.HttpStatusCode.NotFound)
                    result.HandleSuccess(data, httpResponse.StatusCode, requestBody, responeseBody, url, httpResponse.RequestMessage.Method.Method, time);
                else
                {
                    // Deserialization is skipped for an empty body, a literal null in any letter
                    // case, or when the caller asked for EmpyWebResult.
                    if (!string.IsNullOrEmpty(responeseBody) && typeof(T) != typeof(EmpyWebResult) && responeseBody.ToLower() != "null")
                    {
                        data = JsonHelper.DeSerializerResponse<T>(responeseBody, path);
                    }

                    // Failed results still carry any deserialized data and use the raw body as
                    // their error message.
                    if (httpResponse.IsSuccessStatusCode)
                        result.HandleSuccess(data, httpResponse.StatusCode, requestBody, responeseBody, url, httpResponse.RequestMessage.Method.Method, time);
                    else
                        result.HandleFailure(data, responeseBody, httpResponse.StatusCode, requestBody, responeseBody, url, httpResponse.RequestMessage.Method.Method, time);
                }
            }
            finally
            {
                // If deserialization throws, the log is written with the result still unfilled,
                // and the exception then reaches the caller's catch, which records it through
                // HandleException.
                LogResult(apiData.SpecialApiLogging, currentRequestCorrelationId, url, result, responeseBody, time);
            }
        }

        private void LogResult<T>(SpecialApiLoggingType loggingType, string currentReuestCorrelationId, string url, WebResult<T> result, string jSonStr, long time)
        {
            var specialLogginFlag = loggingType;

            // DoNotLog suppresses the entry entirely unless extended logging is switched on.
            if (specialLogginFlag == SpecialApiLoggingType.DoNotLog && !_logService.EnableExtendedLog)
                return;

            var logMessage = new StringBuilder();
            logMessage.Append($"\nCorrelationId = '{currentReuestCorrelationId}'\nURL = '{url}'\nHasError = '{result.HasError}'\nHasData = '{result.HasData}'\nResponseTime = '{time:0,0} ms'\nStatusCode = '{result.StatusCode}'");

            if (!string.IsNullOrEmpty(result.RequestBody))
            {
                // Bodies are logged in full only for LogRequestResponse or extended logging;
                // otherwise the logging type's name is written in their place.
                string requestBody = (specialLogginFlag == SpecialApiLoggingType.LogRequestResponse || _logService.EnableExtendedLog) ? result.RequestBody : specialLogginFlag.ToString();
                logMessage.Append("\nRequestBody = '" + requestBody + "'");
            }

            // For reference types this means null data; for value types it also matches zero or
            // false.
            var isEqualData = EqualityComparer<T>.Default.Equals(default(T), result.Data);
            logMessage.Append(isEqualData ? "\nData is Default" : $"\nData = '{result.Data}'");

            if (!string.IsNullOrEmpty(result.ErrorMessage))
            {
                logMessage.Append("\nErrorMessage = '" + result.ErrorMessage + "'");
            }

            if (!string.IsNullOrEmpty(jSonStr))
            {
                string json = (specialLogginFlag == SpecialApiLoggingType.LogRequestResponse || _logService.EnableExtendedLog) ? jSonStr : specialLogginFlag.ToString();
                logMessage.Append("\nJson = '" + json + "'");
            }

            // Failed calls are logged as warnings and successful ones as info, both under the
            // "API" tag.
            if (result.HasError)
            {
                _logService.Warn("API", logMessage.ToString());
            }
            else
            {
                _logService.Info("API", logMessage.ToString());
            }
        }
        #endregion
    }
}
