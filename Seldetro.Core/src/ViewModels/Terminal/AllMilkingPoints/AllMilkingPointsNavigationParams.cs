/*
 * Holds a parlor id and two station-rinsing flags, passed as navigation parameters for the
 * all-milking-points screen.
 */
namespace Seldetro.Core.ViewModels.Terminal.AllMilkingPoints
{
    public class AllMilkingPointsNavigationParams
    {
        public int ParlorId { get; set; }
        public bool ShowChangeStationRinsingAction { get; set; }
        public bool IsStationRinsingEnabled { get; set; }
    }
}
