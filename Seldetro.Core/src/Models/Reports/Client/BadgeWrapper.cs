using Seldetro.Core.Enums;

namespace Seldetro.Core.Models.Reports.Client
{
    /// <summary>
    /// The badge shown next to an animal (DNB, male, bull): its translated title and colour.
    /// </summary>
    public class BadgeWrapper
    {
        public BadgeType BadgeType { get; set; }

        public string BadgeTitle { get; set; }

        public string BadgeColor { get; set; }

        public bool HasBadge { get; set; }
    }
}
