/*
 * New finishing female record; it adds nothing to the finishing animal model.
 */
using Seldetro.Core.Helpers;

namespace Seldetro.Core.Models.Cows
{
    public class NewFinishingFemaleModel : FinishingAnimalModel
    {
    }
}
