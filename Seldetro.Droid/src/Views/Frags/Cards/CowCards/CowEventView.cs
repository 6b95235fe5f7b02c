using Android.OS;
using Android.Views;
using Seldetro.Core.ViewModels.Cards.CowCard;
using MvvmCross.Binding.BindingContext;

namespace Seldetro.Droid.Views.Frags.Cards.CowCards
{
    /// <summary>
    /// Events page of the cow card: the animal's event list and its action list, with the dialogs
    /// the view model asks for.
    /// </summary>
    public class CowEventView : DialogHostFragmentView<CowEventViewModel>
    {
        private View _rootView;
        /// <summary>
        /// Once the action list has opened or closed, the view model may toggle it again.
        /// </summary>
        public bool IsActionListOpen
        {
            get => ViewModel?.IsActionListOpen ?? false;
            set
            {
                if (ViewModel != null)
                    ViewModel.IgnoreOpenActionList = false;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            _rootView = this.BindingInflate(Resource.Layout.CowEventView, null);
            BindViewModel();

            return _rootView;
        }

        private void BindViewModel()
        {
            var set = this.CreateBindingSet<CowEventView, CowEventViewModel>();
            set.Bind(this).For(v => v.CurrentDialogViewModel).To(vm => vm.CurrentDialogViewModel);
            set.Bind(this).For(v => v.IsActionListOpen).To(vm => vm.IsActionListOpen);
            set.Apply();
        }

        public override void OnDestroyView()
        {
            _rootView = null;
            base.OnDestroyView();
        }
    }
}
