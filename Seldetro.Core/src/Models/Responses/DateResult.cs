/*
 * Holds an optional latest and earliest date, each converted from an epoch value by
 * EpochDateTimeConverter.
 */
using System;
using Seldetro.Core.Helpers;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Responses
{
    public class DateResult
    {
        [JsonConverter(typeof(EpochDateTimeConverter))]
        public DateTime? MaxDate { get; set; }

        [JsonConverter(typeof(EpochDateTimeConverter))]
        public DateTime? MinDate { get; set; }
    }
}
