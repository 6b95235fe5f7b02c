using System;
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using Seldetro.Core.Models.Enums.Error;
using Seldetro.Core.ViewModels.EventActions;
using Seldetro.Droid.CustomControls.DateTime;
using Seldetro.Droid.Utiles;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Seldetro.Droid.Views.Frags.EventActions
{
    /// <summary>
    /// Base of the event action screens: marks the inputs that the view model's error list names,
    /// either by field name (TagForView) or by error type (ErrorsAction). Subclasses inflate their
    /// layout after calling the base OnCreateView; the error map and the bindings are set up once
    /// the view exists.
    /// </summary>
    public abstract class BaseActionView<T> : BaseFragmentView<T> where T : ActionBaseViewModel
    {
        private bool _hasError;

        /// <summary>
        /// The event date picker of the screen; date errors are marked on it.
        /// </summary>
        public CustomDateTimePickerControl StartDateTimeControl { get; set; }

        protected Dictionary<string, View> TagForView { get; private set; }

        /// <summary>
        /// Read when an error is shown, so each entry returns the input of the current view.
        /// </summary>
        protected Dictionary<ErrorTypes, Func<View>> ErrorsAction { get; private set; }

        /// <summary>
        /// Every assignment re-applies the error styling.
        /// </summary>
        public bool HasError
        {
            get => _hasError;
            set
            {
                _hasError = value;
                HandleError();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            TagForView = new Dictionary<string, View>();
            ErrorsAction = new Dictionary<ErrorTypes, Func<View>>();

            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Runs after the subclass has inflated its layout and found its inputs.
            AddErrorsAction();
            BindViewModel();
        }

        /// <summary>
        /// Inflates the screen's layout with its bindings and hands its date picker to this class.
        /// </summary>
        protected View InflateWithDatePicker(int layoutId, int datePickerId)
        {
            var rootView = this.BindingInflate(layoutId, null);
            StartDateTimeControl = rootView.FindViewById<CustomDateTimePickerControl>(datePickerId);
            return rootView;
        }

        protected virtual void AddErrorsAction()
        {
            ErrorsAction.Add(ErrorTypes.EventDateStartDateNotExist, () => StartDateTimeControl);
            ErrorsAction.Add(ErrorTypes.EventDateStartDateInTheFuture, () => StartDateTimeControl);
            ErrorsAction.Add(ErrorTypes.LactationEventStartDateIsBeforeLast, () => StartDateTimeControl);
            ErrorsAction.Add(ErrorTypes.EventStartDateIsBeforeLastSameEvent, () => StartDateTimeControl);
            ErrorsAction.Add(ErrorTypes.StartDateTimeBeforeLastSameEvent, () => StartDateTimeControl);
            ErrorsAction.Add(ErrorTypes.EventStartDateIsBeforeLastCalvingEvent, () => StartDateTimeControl);
            ErrorsAction.Add(ErrorTypes.InvalidStartDateTime, () => StartDateTimeControl);
            ErrorsAction.Add(ErrorTypes.StartDateIsOutOfRange, () => StartDateTimeControl);
        }

        /// <summary>
        /// Lets a subclass add its own bindings to the set before it is applied.
        /// </summary>
        protected virtual void BindViewModelExtension(MvxFluentBindingDescriptionSet<BaseActionView<T>, ActionBaseViewModel> set)
        {
        }

        private void BindViewModel()
        {
            var set = this.CreateBindingSet<BaseActionView<T>, ActionBaseViewModel>();

            set.Bind(this).For(v => v.HasError).To(vm => vm.HasError);
            BindViewModelExtension(set);

            set.Apply();
        }

        private void HandleError()
        {
            if (ViewModel?.ErrorsList == null || TagForView == null)
                return;

            AppThemeUtil.SetErrorControls(ViewModel.ErrorsList, TagForView, ErrorsAction, HasError);
        }
    }
}
