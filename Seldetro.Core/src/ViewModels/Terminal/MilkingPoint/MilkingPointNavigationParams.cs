namespace Seldetro.Core.ViewModels.Terminal.MilkingPoint
{
    /// <summary>
    /// Parameters passed when navigating to a milking point.
    /// </summary>
    public class MilkingPointNavigationParams
    {
        /// <summary>
        /// Selected parlor
        /// </summary>
        public int ParlorId { get; set; }

        /// <summary>
        /// Selected milking point
        /// </summary>
        public int MilkingPointId { get; set; }

        public int MilkingPointAddress { get; set; }

        /// <summary>
        /// Set to true when navigation starts from an insert action.
        /// </summary>
        public bool IsFromInsertAction { get; set; }
    }
}
