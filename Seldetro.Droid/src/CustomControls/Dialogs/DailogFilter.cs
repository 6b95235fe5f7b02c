/*
 * Filter dialog with Apply and Cancel buttons around a placeholder. The placeholder is filled with
 * a content layout chosen from the view model's PropertyType. For Date and DateTime filters it
 * also binds its own DateTimeMode to the view model, and the setter pushes that mode into both
 * date pickers. Both buttons only dismiss the dialog. OnDestroyView unhooks the buttons, calls
 * OnDestroy on the view model and releases it.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Seldetro.Core.Enums;
using Seldetro.Core.ViewModels.Setup.Filters;
using Seldetro.Core.ViewModels.Setup.Filters.FilterDailogs;
using Seldetro.Droid.CustomControls.DateTime;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Seldetro.Droid.CustomControls.Dialogs
{
    public class DailogFilter : BaseMvxDailogFragment<BaseFilterDailogViewModel>
    {
        private Button _btnApply, _btnCancel;
        private ViewGroup _dailogPlaceHolder;
        private CustomDateTimePickerControl _startDate, _endDate;
        private DatePickerDisplayMode _dateTimeMode;
        /// <summary>
        /// The setter writes to both pickers, so they must already exist. They are assigned only in
        /// the Date/DateTime branch of BuildControl, and that branch is also the only place the
        /// binding that sets this property is created.
        /// </summary>
        public DatePickerDisplayMode DateTimeMode
        {
            get { return _dateTimeMode; }
            set
            {
                _dateTimeMode = value;
                _endDate.Mode = _startDate.Mode = _dateTimeMode;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            var window = Dialog.Window;
            // Window features have to be requested before the dialog's content is set, so the
            // title bar is removed here, before the returned view is attached.
            window.RequestFeature(WindowFeatures.NoTitle);
            window.SetGravity(GravityFlags.Center);
            // Replaces the view returned by the base call with the bound filter layout. With a
            // null root, the inflated view comes back unattached and becomes the dialog's content.
            view = this.BindingInflate(Resource.Layout.view_filter_dailog, null);
            _btnApply = view.FindViewById<Button>(Resource.Id.FilterDailog_btnApply);
            _btnCancel = view.FindViewById<Button>(Resource.Id.FilterDailog_btnCancel);
            _btnApply.Click += _btnApply_Click;
            _btnCancel.Click += _btnCancel_Click;

            // If the layout has no placeholder, no filter-specific content is built and the dialog
            // shows only its buttons.
            _dailogPlaceHolder = view.FindViewById<ViewGroup>(Resource.Id.filterLoad);
            if (_dailogPlaceHolder != null)
            {
                BuildControl();
            }

            return view;
        }

        private void BuildControl()
        {
            View view = null;
            // CheckList and EntitiesBased share the list layout, and Date and DateTime share the
            // date layout. Any other type leaves view null, so nothing is added.
            switch (ViewModel.PropertyType)
            {
                case Core.Models.Reports.Enums.FilterType.CheckList:
                case Core.Models.Reports.Enums.FilterType.EntitiesBased:
                {
                    // attachToRoot is false so the placeholder's layout params are applied while
                    // the view is still detached; the single AddView call at the end attaches it.
                    view = this.BindingInflate(Resource.Layout.view_dailog_filter_list, _dailogPlaceHolder,false);
                    break;
                }
                case Core.Models.Reports.Enums.FilterType.Numeric:
                {
                    view = this.BindingInflate(Resource.Layout.view_dailog_filter_number, _dailogPlaceHolder,false);
                    break;
                }
                case Core.Models.Reports.Enums.FilterType.Search:
                {
                    view = this.BindingInflate(Resource.Layout.view_dailog_filter_text, _dailogPlaceHolder,false);
                    break;
                }
                case Core.Models.Reports.Enums.FilterType.Date:
                case Core.Models.Reports.Enums.FilterType.DateTime:
                {
                    view = this.BindingInflate(Resource.Layout.view_dailog_filter_date, _dailogPlaceHolder, false);

                    _startDate = view.FindViewById<CustomDateTimePickerControl>(Resource.Id.filter_date_start_ctrl);
                    _endDate = view.FindViewById<CustomDateTimePickerControl>(Resource.Id.filter_date_end_ctrl);
                    BindDateTimeDialogViewModel();

                    break;
                }
            }


            if (view != null)
                _dailogPlaceHolder.AddView(view);
        }

        private void BindDateTimeDialogViewModel()
        {
            // Binds against the dialog's data context as a FilterDailogDateTimeViewModel.
            // vm.DateTimeMode flows into this.DateTimeMode, which forwards it to both pickers.
            var set = this.CreateBindingSet<DailogFilter, FilterDailogDateTimeViewModel>();
            set.Bind(this).For(v => v.DateTimeMode).To(vm => vm.DateTimeMode);
            set.Apply();
        }

        private void _btnCancel_Click(object sender, EventArgs e)
        {
            Dismiss();
        }

        private void _btnApply_Click(object sender, EventArgs e)
        {
            Dismiss();
        }



        /// <summary>
        /// After the base teardown, removes the click handlers and ends the view model's life. The
        /// null-conditional covers a view model already set to null by an earlier pass.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _btnApply.Click -= _btnApply_Click;
            _btnCancel.Click -= _btnCancel_Click;
            ViewModel?.OnDestroy();
            ViewModel = null;
        }
    }
}
