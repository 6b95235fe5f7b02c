/*
 * System states numbered implicitly; InActive is zero, so an unset state reads as InActive.
 */
namespace Seldetro.Core.Models.System.About
{
    public enum SystemState
    {
        InActive,

        Active,

        Trial,

        Suspend
    }
}
