/*
 * Animal lookup lists for males, with nothing added to the base.
 */
namespace Seldetro.Core.Models.Cows
{
    public class MalesMetadata : AnimalsMetadata
    {
    }
}
