/*
 * Defines the error and result shapes returned by server calls. ErrorModelBase gives callers one
 * way to read the first failure through GetError, whether failures arrive as error objects or as
 * bare error types. SearchResult wraps a page of search entities with its offset, limit and total.
 * SingleErrorResultModel carries one optional error type and the field it concerns.
 */
using System.Collections.Generic;
using System.Linq;
using Seldetro.Core.Converters;
using Seldetro.Core.Models.Enums.Error;
using Seldetro.Core.Models.Errors;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Responses
{
    public class CowDetailsErrorResult
    {
        public string FieldName { get; set; }
        public string FieldValue { get; set; }
        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public ErrorTypes Description { get; set; }
    }

    public abstract class ErrorModelBase
    {
        [JsonProperty(PropertyName = "Succeeded")]
        public bool Succeeded { get; set; }
        
        public abstract ErrorTypes? GetError();
    }

    public class ErrorModelResult : ErrorModelBase
    {
        [JsonProperty(PropertyName = "Failures")]
        public List<ErrorModel> Failures { get; set; }
        
        [JsonProperty(PropertyName = "Id")]
        public int? Id { get; set; }

        public override ErrorTypes? GetError()
        {
            // Gives the Key of the first failure object, or null when the list is empty.
            return Failures.FirstOrDefault()?.Key;
        }
    }

    public class ErrorTypeModelResult : ErrorModelBase
    {
        [JsonProperty(PropertyName = "failures", ItemConverterType = typeof(StringEnumNotExistConverter))]
        public List<ErrorTypes> Failures { get; set; }

        public override ErrorTypes? GetError()
        {
            // The list holds plain enum values, so an empty list gives the enum's default value
            // rather than null.
            return Failures.FirstOrDefault();
        }
    }
    
    public class SearchResult
    {
        public int Offset { get; set; }
        public int Limit { get; set; }
        public int Total { get; set; }

        public List<Search.SearchEntity> Result { get; set; }
    }
    
    public class SingleErrorResultModel
    {
        [JsonProperty(PropertyName = "succeeded")]
        public bool Succeeded { get; set; }
        
        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public ErrorTypes? Key { get; set; }
        
        public string FieldName { get; set; }
    }
}
