/*
 * Serves as the list-item template for one report entry, combining deserialized report data with
 * icons and commands. RowCountType is derived from Key: it is ExpectedCalving when Key equals
 * AppConsts.Reports.ExpectedCalving and Number otherwise. RowIcon maps that type to an icon name,
 * so the expected-calving report gets "graphs" and every other report gets an empty icon.
 * FavoriteIcon follows IsFavorite, giving "favorites" or "favorites_remove". The two commands are
 * assigned by the code that builds the list.
 */
using System.Windows.Input;
using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Seldetro.Core.Infra;
using Seldetro.Core.Models.Infra.Interface;
using Seldetro.Core.Models.Reports.Enums;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Reports
{
    public class ReportHeaderModel : ITemplate
    {
        public int Key { get; set; }

        public string Name { get; set; }
        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public ReportCategory Category { get; set; }

        /// <summary>
        /// Computed on every read, so it always follows the current Key.
        /// </summary>
        public RowCountType RowCountType
        {

            get
            {
                if (Key == AppConsts.Reports.ExpectedCalving)
                {
                    return RowCountType.ExpectedCalving;
                }
                else
                {
                    return RowCountType.Number;
                }
            }
        }

        public bool IsFavorite { get; set; }

        public int? RowCount { get; set; }

        public string RowIcon
        {
            get
            {
                switch (RowCountType)
                {
                    case RowCountType.ExpectedCalving:
                        return "graphs";
                    case RowCountType.FertilitySummary:
                        return "graph_series_bars";
                    case RowCountType.Number:
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Every report entry can be entered.
        /// </summary>
        public bool CanEnter => true;
        public string FavoriteIcon => IsFavorite ? "favorites" : "favorites_remove";
        public ICommand SetFavoriteAction { get; set; }

        public ICommand SelectedReportAction { get; set; }
        /// <summary>
        /// Defaults to true, so a favourite action is offered unless the creator turns it off.
        /// </summary>
        public bool HasFavoriteAction { get; set; } = true;
    }
}
