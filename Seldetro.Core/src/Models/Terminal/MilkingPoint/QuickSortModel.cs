namespace Seldetro.Core.Models.Terminal.MilkingPoint
{
    public class QuickSortModel
    {
        public int AnimalId { get; set; }
    }
}
