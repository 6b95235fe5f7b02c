/*
 * Four edge directions for flyouts; Top is 0, so default(FlyoutDirection) is Top.
 */
namespace Seldetro.Core.Infra.Flyout
{
    public enum FlyoutDirection
    {
        Top,
        Bottom,
        Left,
        Right
    }
}
