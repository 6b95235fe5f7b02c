// Replacement of MvvmCross (presenter seam the platform plugs in), written from Seldetro's callers.
using System.Threading.Tasks;
using MvvmCross.ViewModels;

namespace MvvmCross.Presenters
{
    /// <summary>
    /// Shows and closes the view of a view model; navigation resolves it from the container when registered.
    /// </summary>
    public interface IMvxViewPresenter
    {
        Task<bool> Show(MvxViewModelRequest request);
        Task<bool> Close(IMvxViewModel viewModel);
    }
}
