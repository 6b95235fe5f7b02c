// Replacement of MvvmCross (data consumer contract), written from Seldetro's callers.
namespace MvvmCross.Base
{
    /// <summary>
    /// A view or control whose bindings read from <see cref="DataContext"/>.
    /// </summary>
    public interface IMvxDataConsumer
    {
        object DataContext { get; set; }
    }
}
