/*
 * Fragment showing a swipeable report list: it inflates the list, gives it a ReportsAdapter bound
 * to the WrapperReportList view model's List, and binds CloseSwipeView to the model's CloseSwipe
 * so the model can close an open row. When the list reports that a row opened, the OnOpen callback
 * is raised.
 */
using Android.Views;
using Seldetro.Core.Infra;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Wrappers;
using Seldetro.Droid.Utiles;
using Seldetro.Droid.CustomViews;
using Seldetro.Droid.Views.Frags.Reports.Controls;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;

namespace Seldetro.Droid.CustomControls.Reports
{
    public class ReportListFragment: CustomMvxFragmentCache
    {
        private View _rootView;
        private ReportsAdapter _adapter;
        private MvxRecyclerViewWithSwipe _reportMvxRecyclerView;        
        private bool _closeSwipeView;

        public Action OnOpen { get; set; }

        /// <summary>
        /// Any assignment, true or false, closes the open row; the value itself is only stored.
        /// </summary>
        public bool CloseSwipeView
        {
            get => _closeSwipeView;
            set
            {
                _closeSwipeView = value;
                CloseSwipe();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            _rootView = this.BindingInflate(Resource.Layout.MView_ReportList, null);

            _reportMvxRecyclerView = _rootView.FindViewById<MvxRecyclerViewWithSwipe>(Resource.Id.report_list_container);
            _reportMvxRecyclerView.StateChanged += _reportMvxRecyclerView_StateChanged;
            // The adapter shares the fragment's binding context and must exist before
            // BindViewModel binds its ItemsSource.
            _adapter = new ReportsAdapter((IMvxAndroidBindingContext)BindingContext);
            _reportMvxRecyclerView.Adapter = _adapter;
            
            BindViewModel();

            return _rootView;
        }

        /// <summary>
        /// Only openings are forwarded; closings are ignored.
        /// </summary>
        private void _reportMvxRecyclerView_StateChanged(object sender, bool open)
        {
            if (open)
                OnOpen?.Invoke();
        }

        private void BindViewModel()
        {
            var bindingSet = this.CreateBindingSet<ReportListFragment, WrapperReportList>();
            bindingSet.Bind(_adapter).For(view => view.ItemsSource).To(vm => vm.List);
            bindingSet.Bind(this).For(v => v.CloseSwipeView).To(vm => vm.CloseSwipe);
            bindingSet.Apply();
        }

        public void CloseSwipe()
        {
            // Null-conditional because a binding update or caller can arrive before the view
            // exists or after OnDestroyView.
            _reportMvxRecyclerView?.CloseSwipe();
        }

        public override void OnDestroyView()
        {
            // Unsubscribing before dropping the reference stops the list from calling back into
            // the fragment.
            _reportMvxRecyclerView.StateChanged -= _reportMvxRecyclerView_StateChanged;
            _reportMvxRecyclerView = null;

            base.OnDestroyView();
        }

       
    }
}
