namespace Seldetro.Core.Models.WorkingList.ApiModels
{
    /// <summary>
    /// A wand working list; NumberOfBeeps is how often the wand beeps for an animal in the list.
    /// </summary>
    public class WorkingListApiModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int NumberOfBeeps { get; set; }
    }
}
