/*
 * Male is 0, so an unset Sex reads as Male, not Unknown (2).
 */
namespace Seldetro.Core.Models.Enums
{
    public enum Sex
    {
        Male,
        Female,
        Unknown
    }
}
