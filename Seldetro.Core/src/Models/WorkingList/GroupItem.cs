/*
 * Holds a group's id and name; deletion is allowed unless EnableDelete is cleared.
 */
namespace Seldetro.Core.Models.WorkingList
{
    public class GroupItem
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool EnableDelete { get; set; } = true;
    }
}
