/*
 * Models, per report row, the actions offered on that row; each action has a kind and optional
 * event data, and both are deserialized through custom Newtonsoft.Json converters.
 */
using System.Collections.Generic;
using Seldetro.Core.Converters;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Reports.Enums;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Reports
{
    public class RowActionsModel
    {
        public int RowNumber { get; set; }
       
        public List<ReportActionType> Actions { get; set; }
    }

    public class ReportActionType
    {
        /// <summary>
        /// Type is read and written with a custom converter instead of Newtonsoft's default enum
        /// handling.
        /// </summary>
        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public Enums.ReportActionEnum Type { get; set; }

        public AdditionalInfo AdditionalInfo { get; set; }
    }
    
    /// <summary>
    /// Event data attached to a row action. The start time arrives as epoch time.
    /// </summary>
    public class AdditionalInfo
    {
        
        public int EventId { get; set; }
        [JsonConverter(typeof(EpochDateTimeConverter))]
        public global::System.DateTime EventStartDateTime { get; set; }
    }
}
