/*
 * One chart sample: an epoch-seconds X, an optional Y value and a point type.
 */
using System;
using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Chart
{
    public class PointModel
    {
        private DateTime? _date;
        public DateTime Date
        {
            get
            {
                // Converted on first read and cached, so changing X afterwards does not change
                // Date.
                if (_date == null)
                {
                    _date = Helpers.EpochDateTimeConverter.DateTimeFromSeconds(X);
                }

                return _date.Value;
            }
        }

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public LegendPointModelType Type { get; set; }

        public double? Y { get; set; }
        public long X { get; set; }
    }
}
