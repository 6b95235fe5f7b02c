// Replacement of MvvmCross's Android platform (binding: binding modes), written from Seldetro's callers.
namespace MvvmCross.Binding
{
    /// <summary>
    /// Default takes the mode the target binding prefers (two-way for editable views, one-way otherwise).
    /// </summary>
    public enum MvxBindingMode
    {
        Default = 0,
        TwoWay = 1,
        OneWay = 2,
        OneTime = 3,
        OneWayToSource = 4
    }
}
