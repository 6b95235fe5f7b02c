using Android.OS;
using Android.Runtime;
using Android.Views;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.Chart;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.Charts
{
    /// <summary>
    /// Setup of a chart: the series that can be shown, each with its check box, and the toolbar's
    /// cancel and apply buttons. The menu button opens the save and restore-default menu
    /// (ChartSteupMenuAlert), which closes when the view model asks.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.middleSidePanelContainer, true)]
    [Register(nameof(ChartSetupView))]
    public class ChartSetupView : BaseFragmentView<ChartSetupViewModel>
    {
        private ChartSteupMenuAlert _menuAlert;
        private bool _closeMenu;

        /// <summary>
        /// True (after a save or a restore) dismisses the menu if it is open.
        /// </summary>
        public bool CloseMenu
        {
            get => _closeMenu;
            set
            {
                _closeMenu = value;
                if (_closeMenu && _menuAlert?.IsShow == true)
                    _menuAlert.Dismiss();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = this.BindingInflate(Resource.Layout.ChartSetupView, null);
            view.FindViewById(Resource.Id.open_setup_btn).Click += (sender, args) =>
            {
                _menuAlert = new ChartSteupMenuAlert { DataContext = ViewModel };
                _menuAlert.Show(ChildFragmentManager.BeginTransaction(), nameof(ChartSteupMenuAlert));
            };

            var set = this.CreateBindingSet<ChartSetupView, ChartSetupViewModel>();
            set.Bind(this).For(v => v.Title).To(vm => vm.ToolbarWrapper.Title);
            set.Bind(this).For(v => v.CloseMenu).To(vm => vm.CloseMenu);
            set.Apply();

            return view;
        }
    }
}
