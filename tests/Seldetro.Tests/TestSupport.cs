/*
 * Supplies the test doubles and shared setup: Fake builds interface doubles whose members answer
 * from registered lambdas, LocalServer serves canned HTTP responses on a free loopback port, and
 * AppFixture builds the one container that the Mvx collection shares. CurrentServices must prime
 * ApiHelper before any container holds doubles, so that what ApiHelper keeps forwards every call
 * to whichever container is current.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading.Tasks;
using Akavache;
using MvvmCross;
using MvvmCross.IoC;
using Seldetro.Core.Helpers;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Interfaces.ApiServices;
using Seldetro.Core.IProviders;
using Seldetro.Core.Providers;
using Seldetro.Core.Services;
using Seldetro.Core.Services.ApiServices;
using Xunit;

namespace Seldetro.Tests
{
    /// <summary>Interface double: members answer from On(name, ...), else default values.</summary>
    public class Fake<T> : DispatchProxy where T : class
    {
        /// <summary>
        /// Answers are keyed by member name only, so overloads share one answer and property
        /// getters are registered as get_Name.
        /// </summary>
        private readonly Dictionary<string, Func<object[], object>> _members = new Dictionary<string, Func<object[], object>>();

        public T Object => this as T;

        /// <summary>
        /// Create returns the proxy typed as T, and going through object lets it be cast back to
        /// the proxy class to reach On.
        /// </summary>
        public static Fake<T> New() => (Fake<T>)(object)Create<T, Fake<T>>();

        public Fake<T> On(string member, Func<object[], object> answer)
        {
            // Registering a name again replaces the earlier answer.
            _members[member] = answer;
            return this;
        }

        protected override object Invoke(MethodInfo method, object[] args)
        {
            if (_members.TryGetValue(method.Name, out var answer))
                return answer(args);
            var type = method.ReturnType;
            // Without an answer, value types get their default instance, and void and reference
            // returns, tasks included, get null.
            return type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
        }
    }

    /// <summary>HTTP server on 127.0.0.1; a status of 0 leaves the request unanswered.</summary>
    public sealed class LocalServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        public LocalServer(Func<HttpListenerRequest, (int Status, string Body)> respond)
        {
            // Port 0 lets the system pick a free port; the probe is stopped once that number is
            // known so that HttpListener can take it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            _listener.Prefixes.Add(Url);
            _listener.Start();
            Task.Run(async () =>
            {
                while (true)
                {
                    HttpListenerContext context;
                    // GetContextAsync throws once the listener is closed, which ends the loop.
                    try { context = await _listener.GetContextAsync(); }
                    catch { return; }
                    var (status, body) = respond(context.Request);
                    // A status of 0 skips writing and closing, so the client's request stays open.
                    if (status == 0) continue;
                    context.Response.StatusCode = status;
                    // A null body is sent as empty.
                    var bytes = Encoding.UTF8.GetBytes(body ?? "");
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            });
        }

        public string Url { get; }

        /// <summary>
        /// Closing the listener also stops the background loop.
        /// </summary>
        public void Dispose() => _listener.Close();
    }

    /// <summary>
    /// ApiHelper resolves IHttpService and ILoginService once per process: it is first touched here, in a container of
    /// its own, so that what it keeps hands each call to the service of the container current at the time.
    /// </summary>
    public static class CurrentServices
    {
        private static readonly Lazy<bool> Primed = new Lazy<bool>(() =>
        {
            var ioc = MvxIoCProvider.Initialize();
            ioc.RegisterSingleton(DispatchProxy.Create<IHttpService, Forward<IHttpService>>());
            ioc.RegisterSingleton(DispatchProxy.Create<ILoginService, Forward<ILoginService>>());
            // Touching HttpServiceInstance makes ApiHelper resolve and keep the two forwarders.
            _ = ApiHelper.HttpServiceInstance;
            return true;
        });

        public static void PrimeApiHelper() => _ = Primed.Value;

        public class Forward<T> : DispatchProxy where T : class
        {
            protected override object Invoke(MethodInfo method, object[] args)
            {
                try
                {
                    // Each call resolves T afresh from the current container, so ApiHelper reaches
                    // whichever doubles are registered at that moment.
                    return method.Invoke(Mvx.IoCProvider.Resolve<T>(), args);
                }
                catch (TargetInvocationException e)
                {
                    // Rethrows the inner exception with its own stack; the plain throw after it is
                    // never reached but ends the catch block as C# requires.
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    throw;
                }
            }
        }
    }

    /// <summary>One container for the Mvx collection; tests change what its doubles answer.</summary>
    public class AppFixture : IDisposable
    {
        public const string BaseUrl = "http://farm.test/api";

        public Fake<ILoginService> Login { get; } = Fake<ILoginService>.New();
        public Fake<IHttpService> Http { get; } = Fake<IHttpService>.New();

        public AppFixture()
        {
            // Each fixture caches into its own temporary folder, which Dispose removes.
            BlobCache.DataFolder = Path.Combine(Path.GetTempPath(), "seldetro-tests-" + Guid.NewGuid().ToString("N"));
            // Every route is built on this base URL.
            Login.On("get_BaseUrl", _ => BaseUrl);

            // Priming comes before the doubles below are registered, so ApiHelper keeps the
            // forwarders rather than these instances.
            CurrentServices.PrimeApiHelper();
            var ioc = MvxIoCProvider.Initialize();
            ioc.RegisterSingleton<IDebugTraceProvider>(new DebugTraceProvider());
            ioc.RegisterSingleton<IBugfenderProvider>(Fake<IBugfenderProvider>.New().Object);
            ioc.LazyConstructAndRegisterSingleton<ILogService, LogService>();
            ioc.RegisterSingleton(Login.Object);
            ioc.RegisterSingleton(Http.Object);
            // These services are built on first resolve, after the doubles they need are in place.
            ioc.LazyConstructAndRegisterSingleton<IApiService, ApiService>();
            ioc.LazyConstructAndRegisterSingleton<ICowCardApiService, CowCardApiService>();
            ioc.LazyConstructAndRegisterSingleton<IDashboardApiService, DashboardApiService>();
            ioc.LazyConstructAndRegisterSingleton<IGroupCardApiService, GroupCardApiService>();
            ioc.LazyConstructAndRegisterSingleton<ILocalCacheService, LocalCacheService>();
        }

        public void Dispose()
        {
            // Deletes the cache folder and its contents, if the folder was ever created.
            if (Directory.Exists(BlobCache.DataFolder))
                Directory.Delete(BlobCache.DataFolder, true);
        }
    }

    /// <summary>
    /// Test classes marked Collection("Mvx") share one AppFixture, and because xUnit runs a
    /// collection's tests one at a time, they never change its doubles concurrently.
    /// </summary>
    [CollectionDefinition("Mvx")]
    public class MvxCollection : ICollectionFixture<AppFixture>
    {
    }
}
