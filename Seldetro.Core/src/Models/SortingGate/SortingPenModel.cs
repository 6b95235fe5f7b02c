namespace Seldetro.Core.Models.SortingGate
{
    /// <summary>
    /// A pen the gate sorts into; IsDefault marks the pen preselected for a quick sort.
    /// </summary>
    public class SortingPenModel
    {
        public int? PenId { get; set; }

        public string Name { get; set; }

        public bool IsDefault { get; set; }
    }
}
