/*
 * Pairs an integer Id with a Name.
 */
namespace Seldetro.Core.Models.Notes
{
    public class CommonRoutineModel
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
