/*
 * Navigates by ViewModelType, either plainly, with a parameter, with stack clearing, or awaiting a
 * typed result. It closes view models either plainly or with a result for IMvxViewModelResult.
 */
namespace Seldetro.Core.Interfaces
{
    using System.Threading.Tasks;
    using Seldetro.Core.Enums;
    using Seldetro.Core.ViewModels;
    using MvvmCross.ViewModels;

    public interface INavigationService
    {
        Task<bool> NavigateToView(ViewModelType viewModeltype);

        Task<bool> NavigateToView<Paramter>(ViewModelType viewModeltype, Paramter param);

        Task<bool> NavigateAndClearStack<Paramter>(ViewModelType viewModeltype, Paramter param);

        Task<Result> NavigateToView<Paramter, Result>(ViewModelType viewModeltype, Paramter param);

        Task<bool> CloseViewModel<Paramter>(BaseViewModel<Paramter> viewModel);

        Task<bool> CloseViewModel<T, TResult>(T viewModel, TResult result)
            where T : IMvxViewModelResult<TResult>;
    }
}
