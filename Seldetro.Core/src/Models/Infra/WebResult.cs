/*
 * Records the outcome of one HTTP call: data, error state, status code, URL and method, plus
 * timing and request and response bodies in dev mode only. A caller fills it through HandleSuccess
 * or HandleFailure, and each also writes a trace line with the current time in en-US format, the
 * URL and the status code. SucessWithData is true only when Data is non-null and no error was
 * recorded.
 */
using Seldetro.Core.Infra;
using Seldetro.Core.IProviders;
using MvvmCross;
using System;
using System.Globalization;
using System.Net;

namespace Seldetro.Core.Models.Infra
{
	public class EmpyWebResult
	{
		public EmpyWebResult()
		{
		}
	}

	public class WebResult<T> : IWebResult
	{
		public bool HasError { get; set; }
		public string ErrorMessage { get; set; }
		public T Data { get; set; }
		public HttpStatusCode? StatusCode { get; set; }
		public Exception Ex { get; set; }
		public string Method { get; set; }
		public string Url { get; set; }
		public string RequestBody { get; set; }
		public string ResponeseBody { get; set; }
		public bool SucessWithData => HasData && !HasError;
		public string Time { get; set; }
		public bool HasData => Data != null;

		public void HandleSuccess(T data, HttpStatusCode? statusCode, string requestBody, string responeseBody, string url, String method, long time = -1)
		{
			Data = data;
			HasError = false;
			ErrorMessage = null;
			StatusCode = statusCode;
			Method = method;
			// A null URL is stored as an empty string, though the trace line below uses the raw
			// argument.
			Url = url ?? string.Empty;
			if(AppConsts.IsDevMode())
			{
				// Time is the raw number followed by ms, so the default -1 appears as -1 ms.
				Time = string.Format("{0} ms", time);
				RequestBody = requestBody;
				ResponeseBody = responeseBody;
			}			
			Mvx.IoCProvider.Resolve<IDebugTraceProvider>().Info("HttpService", $"{DateTime.Now.ToString(new CultureInfo("en-US"))} -- Url: {url} -- HttpStatusCode : {StatusCode}");
		}

		public void HandleFailure(T data, string errorMessage, HttpStatusCode? statusCode, string requestBody, string responeseBody, string url, string method , long time = -1)
		{
			// Data is kept on failure too, so HasData can be true while SucessWithData is false.
			Data = data;
			HasError = true;
			ErrorMessage = errorMessage;
			StatusCode = statusCode;
			Url = url ?? string.Empty;
			if (AppConsts.IsDevMode())
			{
				Time = string.Format("{0} ms", time);
				RequestBody = requestBody;
				ResponeseBody = responeseBody;
			}			
			Mvx.IoCProvider.Resolve<IDebugTraceProvider>().Info("HttpService", $"{DateTime.Now.ToString(new CultureInfo("en-US"))} -- Url: {url} -- HttpStatusCode : {StatusCode}");
		}
	}
}
