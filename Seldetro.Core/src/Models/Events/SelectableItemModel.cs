/*
 * Item with an id, value and key whose ToString returns Value, even when Value is null.
 */
namespace Seldetro.Core.Models.Events
{
    public class SelectableItemModel
    {
        public int Id { get; set; }
        public string Value { get; set; }
        public object Key { get; set; }

        public override string ToString()
        {
            return Value;
        }
    }
}
