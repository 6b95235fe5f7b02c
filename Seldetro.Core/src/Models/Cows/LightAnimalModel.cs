/*
 * Minimal animal reference holding only an id and a display name.
 */
namespace Seldetro.Core.Models.Cows
{
    public class LightAnimalModel
    {
        public int Id { get; set; }

        public string AnimalName { get; set; }
    }
}
