/*
 * Shows the milking points in two lists: unpaired points in a three-column grid, and paired points
 * through a custom adapter whose item count is bound to the view model. OnCreateView inflates the
 * layout and sets up both lists and the filter icon before BindViewModel runs, because the binding
 * set targets those objects. The options menu shows the sort item. When the view model shows the
 * rinsing toggle, the menu moves quick sort into an inflated "more" submenu next to a rinsing
 * entry whose title follows IsRinsingEnabled. On selection, quick sort is recognized by its title
 * and opens the quick sort view, and any other leaf item flips rinsing through
 * ChangeRinsingCommand.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Search;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.Terminal.AllMilkingPoints;
using Seldetro.Droid.Adapters;
using Seldetro.Droid.Helpers;
using Seldetro.Droid.Utiles;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Droid.Support.V7.RecyclerView;
using System.Collections.Generic;
using System.Linq;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.ViewModels.Terminal.MilkingPoint;

namespace Seldetro.Droid.Views.Frags.Terminal.AllMilkingPoints
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, addToBackStack: false, PopBackStackTypeArgument = Activities.Main.MvxPopBackStack.CurrentGroup)]
    [Register("AllMilkingPointsView")]
    public class AllMilkingPointsView : BaseFragmentView<AllMilkingPointsViewModel>
    {
        /// <summary>
        /// Column count of the grid used for the unpaired points list.
        /// </summary>
        private const int ColumnsCount = 3;
        /// <summary>
        /// Id given to the rinsing entry added to the submenu; the IsRinsingEnabled setter looks it
        /// up by this id to change its title.
        /// </summary>
        private const int ChangeRinsingMenuItemId = 1;

        private MvxRecyclerView _notPairedRecyclerView;
        private MvxRecyclerView _pairedRecyclerView;
        
        private PairedMilkingPointsRecyclerViewAdapter _pairedMilkingPointsRecyclerViewAdapter;

        private IMenuItem _moreActionsItem;
        private ISubMenu _subMenu;
        private ImageView _filter;
        private bool _isRinsingEnabled;
        private List<SearchEntity> _milkingPointSearchEntities;

        public MainView ParentActivity => Activity as MainView;

        protected View CurrentRootView { get; private set; }

        protected virtual int ResId => Resource.Layout.AllMilkingPointsView;

        /// <summary>
        /// Bound from the view model. Its setter retitles the submenu entry once the menu exists,
        /// so the entry names the opposite action: when rinsing is enabled it reads as the disable
        /// text.
        /// </summary>
        public bool IsRinsingEnabled
        {
            get => _isRinsingEnabled;
            set
            {
                _isRinsingEnabled = value;
                _subMenu?.FindItem(ChangeRinsingMenuItemId)?.SetTitle(_isRinsingEnabled ? ViewModel.TextSource[TextResources.AllTerminals_DisableRinsing] :
                    ViewModel.TextSource[TextResources.AllTerminals_EnableRinsing]);
            }
        }

        /// <summary>
        /// The setter stores any value, but it only refreshes search setup when the list is
        /// non-null and has items, so a null or empty list changes nothing on screen.
        /// </summary>
        public List<SearchEntity> MilkingPointSearchEntities
        {
            get => _milkingPointSearchEntities;
            set
            {
                _milkingPointSearchEntities = value;
                if (_milkingPointSearchEntities.IsNotNullOrEmpty())
                {
                    UpdateSearchItems();
                }
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Inflated with no parent view; the fragment returns this root from OnCreateView.
            CurrentRootView = this.BindingInflate(ResId, null);
            CurrentRootView.AddGradientBackGround();
            ParentActivity.HideActionBar(false);
            _notPairedRecyclerView = CurrentRootView.FindViewById<MvxRecyclerView>(Resource.Id.not_paired_points_recycler);
            // FindViewById returns null if the layout has no such id, hence the null-conditional
            // call.
            _notPairedRecyclerView?.SetLayoutManager(new GridLayoutManager(Context, ColumnsCount, GridLayoutManager.Vertical, false));
            
            // Created only on the first OnCreateView; later view recreations reuse the same
            // adapter instance and its bound ItemsCount.
            _pairedMilkingPointsRecyclerViewAdapter ??= new PairedMilkingPointsRecyclerViewAdapter(BindingContext);
            _pairedRecyclerView = CurrentRootView.FindViewById<MvxRecyclerView>(Resource.Id.paired_points_recycler);
            if (_pairedRecyclerView != null)
            {
                _pairedRecyclerView.Adapter = _pairedMilkingPointsRecyclerViewAdapter;
                // Nested scrolling is turned off so this list does not dispatch nested scroll
                // events to a scrolling parent.
                _pairedRecyclerView.NestedScrollingEnabled = false;
            }

            _filter = CurrentRootView.FindViewById<ImageView>(Resource.Id.filter);

            // Without this flag Android does not call OnCreateOptionsMenu for the fragment.
            HasOptionsMenu = true;
            // Must run after _filter and the adapter are assigned, since the binding set binds to
            // those objects.
            BindViewModel();
            // The view model invokes this callback to make the paired adapter re-evaluate its item
            // count.
            ViewModel.UpdatePairedPointsList = () =>
            {
                _pairedMilkingPointsRecyclerViewAdapter?.HandleItemsCountChanged();
            };

            return CurrentRootView;
        }

        private void BindViewModel()
        {
            var bindingSet = this.CreateBindingSet<AllMilkingPointsView, AllMilkingPointsViewModel>();
            bindingSet.Bind(this).For(v => v.Title).To(vm => vm.Title);
            // The two drawable ids are passed as the converter parameter, and the converter maps
            // the boolean filter flag to one of them.
            bindingSet.Bind(_filter).For(v => v.BindDrawableId()).To(vm => vm.IsPreventMilkingFilterEnabled)
                .WithConversion<BoolToIntConverter>(new[] 
                { Resource.Drawable.pink_filter_icon, Resource.Drawable.menu_dataManagment});
            bindingSet.Bind(this).For(v => v.IsRinsingEnabled).To(vm => vm.IsRinsingEnabled);
            bindingSet.Bind(_pairedMilkingPointsRecyclerViewAdapter).For(v => v.ItemsCount).To(vm => vm.PairedItemsCount);
            bindingSet.Bind(this).For(x => x.MilkingPointSearchEntities).To(vm => vm.MilkingPointSearchEntities);

            bindingSet.Apply();
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            menu.FindItem(Resource.Id.actionbar_sort)?.SetVisible(true);
            var quickSortItem = menu.FindItem(Resource.Id.action_quick_sort);

            // Quick sort is hidden when the view model says it is unavailable. It is also hidden
            // whenever the rinsing toggle is shown, because it then reappears inside the submenu.
            if (!ViewModel.IsQuickSortAvailable && quickSortItem != null)
            {
                quickSortItem.SetVisible(false);
            }

            if (ViewModel.IsChangeRinsingVisible)
            {
                if (quickSortItem != null)
                {
                    quickSortItem.SetVisible(false);
                }

                // Inflated into the same menu, which adds the "more" item that owns the submenu.
                inflater.Inflate(Resource.Menu.all_terminals_actions_menu, menu);
                _moreActionsItem = menu.FindItem(Resource.Id.actionbar_more);
                _subMenu = _moreActionsItem?.SubMenu;
                if (ViewModel.IsQuickSortAvailable)
                {
                    _subMenu.AddQuickSortOption(Context, ViewModel.TextSource[TextResources.QuickSort]);
                }

                // Group 0, id ChangeRinsingMenuItemId, order 0, with the title naming the action
                // opposite to the current state.
                _subMenu?.Add(0, ChangeRinsingMenuItemId,
                    0, ViewModel.IsRinsingEnabled
                        ? ViewModel.TextSource[TextResources.AllTerminals_DisableRinsing]
                        : ViewModel.TextSource[TextResources.AllTerminals_EnableRinsing]);
            }

            base.OnCreateOptionsMenu(menu, inflater);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Quick sort is matched by its title text, which works for an entry wherever it sits
            // in the menu.
            if (IsQuickSortMenuItem(item))
            {
                ViewModel.AppServices.NavigationService.NavigateToView(ViewModelType.QuickSortViewModel);
                
                return base.OnOptionsItemSelected(item);
            }
            
            // Every leaf item that is not quick sort toggles rinsing, and items that own a
            // submenu, such as "more", do nothing here. The negated state is passed, so if rinsing
            // is currently enabled the command gets false.
            if (!item.HasSubMenu)
            {
                ViewModel.ChangeRinsingCommand?.Execute(!ViewModel.IsRinsingEnabled);
            }

            return base.OnOptionsItemSelected(item);
        }

        private bool IsQuickSortMenuItem(IMenuItem item)
        {
            // Both the Java string and the item title are enumerated as characters, so
            // SequenceEqual compares the texts character by character; a null title yields false.
            var qsMenuItemTitle = new Java.Lang.String(ViewModel.TextSource[TextResources.QuickSort]);
            
            return item.TitleFormatted?.SequenceEqual(qsMenuItemTitle) ?? false;
        }

        private void UpdateSearchItems()
        {
            // Search setup is delegated to the parent activity.
            ParentActivity.SetupSearchType();
        }
    }
}
