/*
 * Carries a single favourite flag.
 */
namespace Seldetro.Core.Models.Reports
{
    public class ReportsIsFavoriteModel
    {
        public bool isFavorite { get; set; }
    }
}
