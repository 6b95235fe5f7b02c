/*
 * Three trend directions, numbered implicitly; Increase is zero and so the default.
 */
namespace Seldetro.Core.Models.Reports.Enums
{
    public enum Trend
    {
        Increase,

        Decrease,

        StayTheSame
    }
}
