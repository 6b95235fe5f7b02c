/*
 * Contract for a web call's outcome: error flag and message, nullable HTTP status code, and checks
 * for returned data.
 */
using System.Net;

namespace Seldetro.Core.Models.Infra
{
    public interface IWebResult
    {
        bool HasError { get; set; }
        bool HasData { get; }
        bool SucessWithData { get; }
        HttpStatusCode? StatusCode { get; set; }
        string ErrorMessage { get; set; }
    }
}
