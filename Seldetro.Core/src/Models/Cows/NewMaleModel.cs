/*
 * New male record with optional Sire and DamCow integer values.
 */
namespace Seldetro.Core.Models.Cows
{
    public class NewMaleModel : AnimalModel
    {
        public int? Sire { get; set; }
        public int? DamCow { get; set; }
    }
}
