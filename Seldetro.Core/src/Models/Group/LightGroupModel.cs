/*
 * Minimal group reference holding only an id and a name.
 */
namespace Seldetro.Core.Models.Group
{
    public class LightGroupModel
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
