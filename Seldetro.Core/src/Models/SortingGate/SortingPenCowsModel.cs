namespace Seldetro.Core.Models.SortingGate
{
    /// <summary>
    /// Number of animals counted for one pen.
    /// </summary>
    public class SortingPenCowsModel
    {
        public string PenName { get; set; }

        public int CowsCount { get; set; }
    }
}
