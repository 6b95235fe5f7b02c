using Android.OS;
using Android.Runtime;
using Android.Views;
using System.Linq;
using Seldetro.Core.Enums;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.WorkingList;
using Seldetro.Droid.CustomControls.Pager;
using Seldetro.Droid.Views.Frags.WorkingList.Controls;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.WorkingList
{
    /// <summary>
    /// The working lists, a root page of the side menu: its tabs (the LED tasks, the wand's lists)
    /// are the pages of WorkingListFragmentAdapter, set once the view model has built them.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, false)]
    [Register(nameof(MainWorkingListView))]
    public class MainWorkingListView : BaseFragmentView<MainWorkingListViewModel>
    {
        private NonSwipeableViewPager _pager;

        public bool InitializationCompleted
        {
            get => _pager.Adapter != null;
            set
            {
                if (value && _pager.Adapter == null)
                    _pager.Adapter = new WorkingListFragmentAdapter(ChildFragmentManager, ViewModel);
            }
        }

        /// <summary>
        /// The tab buttons pick the page: the pages follow the order of the view model's tabs.
        /// </summary>
        public WorkingListType SelectedTab
        {
            get => ViewModel.SelectedTab;
            set => _pager.SetCurrentItem(ViewModel.Tabs?.Keys.ToList().IndexOf(value) ?? 0, false);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            ParentActivity?.HideActionBar(false);
            var view = this.BindingInflate(Resource.Layout.MainWorkingListView, null);
            _pager = view.FindViewById<NonSwipeableViewPager>(Resource.Id.workingList_pager);

            var set = this.CreateBindingSet<MainWorkingListView, MainWorkingListViewModel>();
            set.Bind(this).For(v => v.Title).To(vm => vm.Title);
            set.Bind(this).For(v => v.InitializationCompleted).To(vm => vm.InitializationCompleted);
            set.Bind(this).For(v => v.SelectedTab).To(vm => vm.SelectedTab);
            set.Apply();

            return view;
        }

        /// <summary>
        /// The pages go with the view: a view made again (back from a task) gets them anew.
        /// </summary>
        public override void OnDestroyView()
        {
            _pager.Adapter = null;
            base.OnDestroyView();
        }
    }
}
