/*
 * Resolves endpoint URLs and request settings from attributes on methods of the interface T. It
 * finds the matching method by reflection, using the caller's name supplied through
 * CallerMemberName, so a caller must share its name with a method of T. Instance methods cache the
 * found attribute per method name in a locked dictionary and prefix a base URL taken from a
 * delegate; the static methods skip the cache and take the base URL as a string. ApiUrlAttribute
 * supplies its URL directly, while ApiHomePageAttribute is resolved from the login service's
 * home-page URL list. Exceptions raised inside the try blocks are passed to ILogService.
 */
using Seldetro.Core.Enums;
using MvvmCross;
using Seldetro.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Seldetro.Core.Attributes;
using Seldetro.Core.Helpers;

namespace Seldetro.Core.Attributes
{
    public class AttributeDettacher<T>
    {
        private readonly Type _toDetach;
        /// <summary>
        /// Invoked on every call, so the base URL may change after the singleton exists; a null
        /// delegate gives a null prefix, which concatenates as empty.
        /// </summary>
        private readonly Func<string> _baseUrl;
        /// <summary>
        /// Keyed by interface method name; the Lazy wrapper itself is the lock object for both
        /// reads and writes.
        /// </summary>
        private readonly Lazy<Dictionary<string, ApiBaseAttribute>> _attributesDictionary = new Lazy<Dictionary<string, ApiBaseAttribute>>(() => new Dictionary<string, ApiBaseAttribute>());
        /// <summary>
        /// Static fields are per constructed generic type, so there is one instance for each T.
        /// </summary>
        private static AttributeDettacher<T> _instance;



        /// <summary>
        /// A non-interface T throws a plain Exception here, so Of fails for class types.
        /// </summary>
        private AttributeDettacher(Func<string> baseUrl)
        {
            if (typeof(T).IsInterface)
            {
                _toDetach = typeof(T);
                _baseUrl = baseUrl;
            }
            else throw new Exception(typeof(T).Name + " must be an interface");
        }

        /// <summary>
        /// On a cache miss, reflects, caches and then builds the URL. If the lookup throws, the
        /// error is logged, url stays empty and only the base URL is returned.
        /// </summary>
        public string GetUrl([CallerMemberName] string callerName = "")
        {
            var url = string.Empty;
            if (TryGetCachedAttribute(callerName, out var val))
            {
                url = GetUrlFrom(val);
            }
            else
            {
                try
                {
                    // Exact-name lookup: overloads make GetMethod throw, and a missing method
                    // makes GetApiAttribute throw; both land in the catch.
                    var method = _toDetach.GetMethod(callerName);
                    var attribute = GetApiAttribute(method);
                    // Both reads and writes of the dictionary are locked.
                    lock (_attributesDictionary)
                    {
                        // The indexer overwrites, so two threads missing on the same name both
                        // store without a duplicate-key error.
                        _attributesDictionary.Value[callerName] = attribute;
                    }
                    url = GetUrlFrom(attribute);
                }
                catch (Exception e)
                {
                    Mvx.IoCProvider.Resolve<ILogService>().HandleException(e);
                }
            }

            return _baseUrl?.Invoke() + url;
        }

        /// <summary>
        /// Only the first call's baseUrl is used; later calls return the existing instance and
        /// ignore their argument.
        /// </summary>
        public static AttributeDettacher<T> Of(Func<string> baseUrl)
        {
            return _instance ?? (_instance = new AttributeDettacher<T>(baseUrl));
        }

        /// <summary>
        /// Forwards a single argument 0, so a {0} placeholder in the template becomes "0".
        /// </summary>
        public ApiData GetApiData([CallerMemberName] string callerName = "")
        {
            return GetApiData(callerName, 0);
        }

        /// <summary>
        /// Formats base plus template with args. For example, base "B/" with template "orders/{0}"
        /// and args 42 gives "B/orders/42"; literal braces in a template must be doubled for
        /// string.Format.
        /// </summary>
        public ApiData GetApiData([CallerMemberName] string callerName = "", params object[] args)
        {
            string apiUrlType;

            if (TryGetCachedAttribute(callerName, out var val))
            {
                apiUrlType = GetApiType(val);
                return new ApiData(string.Format(_baseUrl?.Invoke() + GetUrlFrom(val), args), 
                                   val.NeedsAuthentication, 
                                   val.HandleUnauthorized, 
                                   val.UseRefreshToken, 
                                   apiUrlType,
                                   val.SpecialApiLogging);
            }

            try
            {
                var method = _toDetach.GetMethod(callerName);
               val = GetApiAttribute(method);
                lock (_attributesDictionary)
                {
                    // Adds only when absent, because another thread may have cached this name
                    // between the miss and this lock, and Add throws on a duplicate key.
                    if (!_attributesDictionary.Value.ContainsKey(callerName))
                    {
                        _attributesDictionary.Value.Add(callerName, val);
                    }
                }
            }
            catch (Exception e)
            {
                Mvx.IoCProvider.Resolve<ILogService>().HandleException(e);
            }


            apiUrlType = GetApiType(val);
            return new ApiData(string.Format(_baseUrl?.Invoke() + GetUrlFrom(val), args), 
                               val.NeedsAuthentication, 
                               val.HandleUnauthorized, 
                               val.UseRefreshToken, 
                               apiUrlType,
                               val.SpecialApiLogging);
        }

        /// <summary>
        /// Static, uncached variant taking the base URL as a string, so it works without Of; no
        /// string.Format step runs, so placeholders stay in the URL.
        /// </summary>
        public static ApiData GetApiData(string baseUrl, [CallerMemberName] string caller = null)
        {
            ApiBaseAttribute attribute = null;
            try
            {
                if (caller != null)
                {
                    attribute = GetApiAttribute(typeof(T).GetMethod(caller));
                }
            }
            catch (Exception e)
            {
                Mvx.IoCProvider.Resolve<ILogService>().HandleException(e);
            }


            var apiUrlType = GetApiType(attribute);
            return new ApiData(baseUrl + GetUrlFrom(attribute), attribute.NeedsAuthentication, attribute.HandleUnauthorized, attribute.UseRefreshToken, apiUrlType, attribute.SpecialApiLogging);
        }

        /// <summary>
        /// Static, uncached counterpart of GetUrl; returns baseUrl alone when caller is null or the
        /// lookup throws.
        /// </summary>
        public static string GetUrlWith(string baseUrl, [CallerMemberName] string caller = null)
        {
            var url = string.Empty;
            try
            {
                if (caller != null)
                {
                    url = GetUrlFrom(GetApiAttribute(typeof(T).GetMethod(caller)));
                }
            }
            catch (Exception e)
            {
                Mvx.IoCProvider.Resolve<ILogService>().HandleException(e);
            }

            return baseUrl + url;
        }

        /// <summary>
        /// Reads the cache under the same lock as its writes.
        /// </summary>
        private bool TryGetCachedAttribute(string callerName, out ApiBaseAttribute attribute)
        {
            lock (_attributesDictionary)
            {
                return _attributesDictionary.Value.TryGetValue(callerName, out attribute);
            }
        }

        /// <summary>
        /// Only the member's first custom attribute is considered; if that one is not an
        /// ApiBaseAttribute, the result is null.
        /// </summary>
        private static ApiBaseAttribute GetApiAttribute(MemberInfo member)
        {
            return member.GetCustomAttributes().FirstOrDefault() as ApiBaseAttribute;
        }

        /// <summary>
        /// ApiUrlAttribute returns Url as is. ApiHomePageAttribute takes the first HomePageUrl
        /// entry whose Name and Method match the key and method names, passes its ControllerPath
        /// through RegexHelper.ReplaceCurlyBracketsWordToInt, then removes the first "api"
        /// substring, so "api/orders" at that step becomes "/orders". Null input or no match
        /// returns null.
        /// </summary>
        private static string GetUrlFrom(ApiBaseAttribute apiBase)
        {
            string url = null;

            if (apiBase is ApiUrlAttribute attribute)
            {
                url = attribute.Url;
            }
            else if (apiBase is ApiHomePageAttribute api
                     && ApiHelper.LoginServiceInstance.HomePageUrl != null
                     && ApiHelper.LoginServiceInstance.HomePageUrl.Any())
            {
                var result = ApiHelper.LoginServiceInstance.HomePageUrl.FirstOrDefault(x => x.Name == api.Key.ToString() && x.Method == api.Method.ToString());
                if (result != null)
                {
                    url = RegexHelper.ReplaceCurlyBracketsWordToInt(result.ControllerPath);
                    // url?.IndexOf yields null for a null path, which the next check treats like
                    // not found.
                    var apiWordStartIndex = url?.IndexOf("api");
                    if (apiWordStartIndex != null && apiWordStartIndex != -1)
                    {
                        url = url.Remove((int)apiWordStartIndex, "api".Length);
                    }
                }
            }

            return url;
        }

        /// <summary>
        /// Feeds ApiData.UrlType: the home-page key name, the unformatted URL template, or null for
        /// any other input.
        /// </summary>
        private static string GetApiType(ApiBaseAttribute api)
        {
            var apiUrl = api switch
            {
                ApiHomePageAttribute homePageApi => homePageApi.Key.ToString(),
                ApiUrlAttribute urlApi => urlApi.Url,
                _ => null
            };

            return apiUrl;
        }
    }
}
