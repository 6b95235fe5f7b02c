namespace Seldetro.Core.Models.SortingGate
{
    /// <summary>
    /// A shift of the sorting gate; IsCurrent marks the shift running now.
    /// </summary>
    public class SortingShiftModel
    {
        public int ShiftId { get; set; }

        public string Name { get; set; }

        public bool IsCurrent { get; set; }
    }
}
