/*
 * Requests presigned URLs from the data fetcher endpoints. Their base address comes from the login
 * service's GetDataFetcherUrl instead of BaseUrl.
 */
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Helpers;
using Seldetro.Core.Interfaces.ApiServices;
using Seldetro.Core.Models.DataFetcher;
using Seldetro.Core.Models.Infra;

namespace Seldetro.Core.Services.ApiServices
{
    public class DataFetcherService : IDataFetcherService
    {
        private readonly AttributeDettacher<IDataFetcherService> _dettacher;

        public DataFetcherService()
        {
            _dettacher = AttributeDettacher<IDataFetcherService>.Of(() => ApiHelper.LoginServiceInstance.GetDataFetcherUrl());
        }

        public Task<WebResult<TData>> GetDataPresignedUrl<TData>(string s3StorageFilePath)
        {
            // Calls the static GetApiData on the type with the storage path, not on the _dettacher
            // instance, so the URL function given in the constructor plays no part in this call.
            var apiData = AttributeDettacher<IDataFetcherService>.GetApiData(s3StorageFilePath);

            return ApiHelper.HttpServiceInstance.GetAsync<TData>(apiData);
        }

        /// <summary>
        /// POSTs the request model and reads a BasePresignedUrlResult of translation entries.
        /// </summary>
        public Task<WebResult<BasePresignedUrlResult<TranslationPresignedUrlModel>>> GetTranslationsPresignedUrl(
            TranslationPresignedUrlRequest presignedUrlRequest) =>
            ApiHelper.HttpServiceInstance
                .PostAsync<TranslationPresignedUrlRequest, BasePresignedUrlResult<TranslationPresignedUrlModel>>(
                    _dettacher.GetApiData(), presignedUrlRequest);
    }
}
