/*
 * Carries a report id with its favourite state.
 */
namespace Seldetro.Core.Models.Reports
{
    public class ReportIsFavouriteResponse
    {
       public int ReportId { get; set; }
       public bool IsFavorite { get; set; }
    }
}
