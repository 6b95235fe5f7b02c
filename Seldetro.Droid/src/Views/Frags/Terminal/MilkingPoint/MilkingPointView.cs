/*
 * Shows a single milking point with a bound title and manages its options menu around the view
 * model's back-gate state. OnCreateOptionsMenu hides sort and quick sort, then saves the menu and
 * inflater so the back-gate change handler can add items later. The handler is subscribed in
 * OnViewCreated and removed in OnDestroyView, and it is also called directly when the gate is
 * already enabled at menu creation. When the gate is enabled, it inflates a "more" submenu with
 * quick sort and open/close gate entries. Selecting one of those entries navigates to quick sort
 * or runs the matching gate command.
 */
using System;
using System.Linq;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.Terminal.MilkingPoint;
using Seldetro.Droid.Helpers;
using Seldetro.Droid.Utiles;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.ViewModels;

namespace Seldetro.Droid.Views.Frags.Terminal.MilkingPoint
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, addToBackStack: true, PopBackStackTypeArgument = Activities.Main.MvxPopBackStack.CurrentGroup)]
    [Register("MilkingPointView")]
    public class MilkingPointView : BaseFragmentView<MilkingPointViewModel>
    {
        private IMenu _sideMenu;
        private IMenuItem _quickSortItem;
        private IMenuItem _moreActionsItem;
        private ISubMenu _subMenu;
        private MenuInflater _menuInflater;
        /// <summary>
        /// Reset each time the options menu is created, so the gate actions are inflated at most
        /// once into each menu instance.
        /// </summary>
        private bool _gateActionsAdded;
        
        /// <summary>
        /// Used as both the item id and the order of the submenu entries: open gate is id 0 with
        /// order 0, and close gate is id 1 with order 1.
        /// </summary>
        public const int OpenBackGateOrder = 0;
        public const int CloseBackGateOrder = 1;

        protected View CurrentRootView { get; private set; }

        protected virtual int ResId => Resource.Layout.MilkingPointView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            CurrentRootView = this.BindingInflate(ResId, null);
            CurrentRootView.AddGradientBackGround();
            HasOptionsMenu = true;
            BindViewModel();
            return CurrentRootView;
        }

        private void BindViewModel()
        {
            var bindingSet = this.CreateBindingSet<MilkingPointView, MilkingPointViewModel>();
            bindingSet.Bind(this).For(v => v.Title).To(vm => vm.Title);
            bindingSet.Apply();
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            // Saved for ViewModelOnOnBackGateEnabledChanged, which adds items to this menu outside
            // the menu-creation callback.
            _sideMenu = menu;
            _menuInflater = inflater;
            _gateActionsAdded = false;
            
            menu.FindItem(Resource.Id.actionbar_sort)?.SetVisible(false);
            _quickSortItem = menu.FindItem(Resource.Id.action_quick_sort);
            // Hidden at first; SetupQuickSortMenuItem later decides whether it is shown.
            _quickSortItem?.SetVisible(false);

            // A back gate the view model reported before this menu existed gets its actions now.
            if (ViewModel.IsBackGateEnabled)
            {
                ViewModelOnOnBackGateEnabledChanged();
            }
            
            base.OnCreateOptionsMenu(menu, inflater);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The submenu's quick sort entry has no id and order 0, the open-gate order, so its title
            // tells it apart.
            if (item.ItemId == Resource.Id.action_quick_sort || item.TitleFormatted?.ToString() == ViewModel.TextSource[TextResources.QuickSort])
            {
                ViewModel.AppServices.NavigationService.NavigateToView(ViewModelType.QuickSortViewModel);
                
                return base.OnOptionsItemSelected(item);
            }
            
            // Leaf items carrying one of the back-gate ids run the matching command; any other
            // item is left to the base handling.
            if (!item.HasSubMenu)
            {
                MvxAsyncCommand command = item.ItemId switch
                {
                    OpenBackGateOrder => ViewModel.OpenBackGateCommand,
                    CloseBackGateOrder => ViewModel.CloseBackGateCommand,
                    _ => null
                };

                command?.Execute();
            }

            return base.OnOptionsItemSelected(item);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // The subscription is limited to the view's lifetime because OnDestroyView removes it.
            ViewModel.OnBackGateEnabledChanged += ViewModelOnOnBackGateEnabledChanged;
        }

        public override void OnDestroyView()
        {
            ViewModel.OnBackGateEnabledChanged -= ViewModelOnOnBackGateEnabledChanged;
            base.OnDestroyView();
        }

        private void SetupQuickSortMenuItem()
        {
            // The toolbar quick sort item is shown only when quick sort is available and the back
            // gate is disabled; with the gate enabled, quick sort is offered in the submenu
            // instead.
            _quickSortItem.SetVisible(ViewModel.IsQuickSortAvailable && !ViewModel.IsBackGateEnabled);
        }

        private void ViewModelOnOnBackGateEnabledChanged()
        {
            SetupQuickSortMenuItem();
            
            // Disabling the gate only updates the quick sort item; gate entries already added stay
            // in the menu.
            if (!ViewModel.IsBackGateEnabled)
            {
                return;
            }
            
            // Inflates the actions menu once per created options menu.
            if (_gateActionsAdded)
            {
                return;
            }

            _gateActionsAdded = true;
            // Inflates the actions menu into the saved menu, which provides the "more" item and
            // its submenu.
            _menuInflater.Inflate(Resource.Menu.all_terminals_actions_menu, _sideMenu);
            _moreActionsItem = _sideMenu.FindItem(Resource.Id.actionbar_more);
            _subMenu = _moreActionsItem?.SubMenu;
            if (ViewModel.IsQuickSortAvailable)
            {
                _subMenu.AddQuickSortOption(Context, ViewModel.TextSource[TextResources.QuickSort]);
            }
                
            // The open entry is group 0, id 0, order 0, and the close entry is group 1, id 1,
            // order 1; OnOptionsItemSelected maps these ids to the gate commands.
            _subMenu?.Add(0, OpenBackGateOrder, OpenBackGateOrder, ViewModel.TextSource[TextResources.MilkingPoint_OpenBackGate]);
            _subMenu?.Add(1, CloseBackGateOrder, CloseBackGateOrder, ViewModel.TextSource[TextResources.MilkingPoint_CloseBackGate]);
        }
    }
}
