namespace Seldetro.Core.Models.SortingGate
{
    /// <summary>
    /// One animal in a sorting list: a tile of the sorting report or an animal chosen for a task.
    /// </summary>
    public class AnimalItem
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string BackgroundColor { get; set; }

        public bool EnableDelete { get; set; } = true;
    }
}
