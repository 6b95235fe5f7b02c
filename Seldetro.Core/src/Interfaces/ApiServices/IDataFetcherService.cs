/*
 * Declares two asynchronous presigned-URL calls, each returning a WebResult and tagged with a
 * route, three flags and limited logging.
 */
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.DataFetcher;
using Seldetro.Core.Models.Infra;

namespace Seldetro.Core.Interfaces.ApiServices
{
    public interface IDataFetcherService
    {
        /// <summary>
        /// Route is empty and all three flags are false; the caller supplies the storage file path
        /// and picks TData.
        /// </summary>
        [ApiUrl("", false, false, false, SpecialApiLogging = SpecialApiLoggingType.LimitedLog)]
        Task<WebResult<TData>> GetDataPresignedUrl<TData>(string s3StorageFilePath);

        [ApiUrl("/translations/presignedurl", true, true, false, SpecialApiLogging = SpecialApiLoggingType.LimitedLog)]
        Task<WebResult<BasePresignedUrlResult<TranslationPresignedUrlModel>>> GetTranslationsPresignedUrl(TranslationPresignedUrlRequest presignedUrlRequest);
    }
}
