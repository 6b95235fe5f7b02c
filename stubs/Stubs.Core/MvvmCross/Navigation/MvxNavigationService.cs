// Replacement of MvvmCross (navigation service), written from Seldetro's callers.
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Navigation
{
    /// <summary>
    /// Constructs the view model through the container, runs Start, Prepare and Initialize, then asks the
    /// registered <see cref="IMvxViewPresenter"/> (if any) to show it.
    /// </summary>
    public class MvxNavigationService : IMvxNavigationService
    {
        private readonly ConditionalWeakTable<IMvxViewModel, Action> _pendingResults = new ConditionalWeakTable<IMvxViewModel, Action>();

        /// <summary>
        /// The cancellationToken is ignored by every method of this stub, whereas MvvmCross uses it
        /// to cancel a navigation.
        /// </summary>
        public async Task<bool> Navigate(Type viewModelType, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            var viewModel = Construct(viewModelType);
            viewModel.Start();
            // Show waits here until Initialize has finished, whereas MvvmCross starts Initialize
            // as a background task and shows the view model without waiting for it.
            await viewModel.Initialize();
            return await Show(viewModel, presentationBundle);
        }

        public async Task<bool> Navigate<TParameter>(Type viewModelType, TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            var viewModel = Construct(viewModelType);
            await Load(viewModel, param);
            return await Show(viewModel, presentationBundle);
        }

        /// <summary>
        /// Completes when the view model is closed: with the result given to Close, or default when closed without one.
        /// </summary>
        public async Task<TResult> Navigate<TParameter, TResult>(Type viewModelType, TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            var viewModel = Construct(viewModelType);
            if (!(viewModel is IMvxViewModelResult<TResult> resultViewModel))
                throw new InvalidOperationException(viewModelType.FullName + " does not return " + typeof(TResult).FullName);

            var completion = new TaskCompletionSource<TResult>();
            resultViewModel.CloseCompletionSource = completion;
            _pendingResults.Add(viewModel, () => completion.TrySetCanceled());
            try
            {
                await Load(viewModel, param);
                await Show(viewModel, presentationBundle);
                return await completion.Task;
            }
            catch (OperationCanceledException)
            {
                return default(TResult);
            }
            finally
            {
                _pendingResults.Remove(viewModel);
            }
        }

        public async Task<bool> Close(IMvxViewModel viewModel, CancellationToken cancellationToken = default(CancellationToken))
        {
            var presenter = Presenter();
            var closed = presenter == null || await presenter.Close(viewModel);

            if (_pendingResults.TryGetValue(viewModel, out var cancelResult))
                cancelResult();

            return closed;
        }

        public Task<bool> Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult result, CancellationToken cancellationToken = default(CancellationToken))
        {
            viewModel.CloseCompletionSource?.TrySetResult(result);
            return Close((IMvxViewModel)viewModel, cancellationToken);
        }

        private static IMvxViewModel Construct(Type viewModelType)
        {
            return (IMvxViewModel)Mvx.IoCProvider.IoCConstruct(viewModelType);
        }

        private static Task Load<TParameter>(IMvxViewModel viewModel, TParameter param)
        {
            viewModel.Start();
            (viewModel as IMvxViewModel<TParameter>)?.Prepare(param);
            return viewModel.Initialize();
        }

        private static Task<bool> Show(IMvxViewModel viewModel, IMvxBundle presentationBundle)
        {
            var presenter = Presenter();
            if (presenter == null)
                return Task.FromResult(true);

            return presenter.Show(new MvxViewModelInstanceRequest(viewModel, presentationBundle?.Data));
        }

        private static IMvxViewPresenter Presenter()
        {
            Mvx.IoCProvider.TryResolve<IMvxViewPresenter>(out var presenter);
            return presenter;
        }
    }
}
