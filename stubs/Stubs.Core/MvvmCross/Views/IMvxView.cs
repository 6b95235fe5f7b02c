// Replacement of MvvmCross (view contract), written from Seldetro's callers.
using MvvmCross.Base;
using MvvmCross.ViewModels;

namespace MvvmCross.Views
{
    public interface IMvxView : IMvxDataConsumer
    {
        IMvxViewModel ViewModel { get; set; }
    }
}
