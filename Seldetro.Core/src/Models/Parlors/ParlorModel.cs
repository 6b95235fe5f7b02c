namespace Seldetro.Core.Models.Parlors
{
    /// <summary>
    /// A milking parlour; the rinsing flags say whether station rinsing can be switched and whether
    /// it is on.
    /// </summary>
    public class ParlorModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public bool? ShowEnableStationRinsingAction { get; set; }

        public bool? IsEnableStationRinsingActionAlreadyApplied { get; set; }
    }
}
