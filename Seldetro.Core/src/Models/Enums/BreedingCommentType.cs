/*
 * Three breeding kinds, numbered 0 to 2 in declaration order.
 */
namespace Seldetro.Core.Models.Enums
{
    public enum BreedingCommentType
    {
        NaturalBreeding,
        EmbryoTransfer,
        AutomaticNaturalBreeding
    }
}
