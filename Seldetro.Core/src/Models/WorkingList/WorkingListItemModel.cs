namespace Seldetro.Core.Models.WorkingList
{
    /// <summary>
    /// An entry added to or edited in a working list.
    /// </summary>
    public class WorkingListItemModel
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
