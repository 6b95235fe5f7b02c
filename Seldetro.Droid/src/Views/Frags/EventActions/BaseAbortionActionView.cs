/*
 * Shared base for abortion event screens. OnCreateView inflates the bound layout that a subclass
 * names through ResId, then keeps its date-time picker and its abortion group spinner.
 * AddErrorsAction then maps the abortion group error to that spinner. The error delegate reads the
 * spinner field only when it is invoked, so OnCreateView must have set the field by then for the
 * right view to be returned.
 */
using Android.OS;
using Android.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Seldetro.Core.Models.Enums.Error;
using Android.App;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Droid.Support.V7.AppCompat.Widget;
using Seldetro.Core.ViewModels.EventActions;
using Seldetro.Core.ViewModels.EventActions.Tags;
using Seldetro.Core.ViewModels;
using Seldetro.Droid.CustomControls.DateTime;

namespace Seldetro.Droid.Views.Frags.EventActions
{
    public abstract class BaseAbortionActionView<T> : BaseActionView<T> where T : BaseAbortionActionViewModel
    {
        private View _rootView;
        MvxAppCompatSpinner _abortionGroupComobox;

        /// <summary>
        /// Layout resource id supplied by each concrete abortion screen.
        /// </summary>
        protected abstract int ResId { get; }
        
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The base call runs for its side effects and its returned view is discarded. The view
            // returned here is the one inflated below with bindings.
            base.OnCreateView(inflater, container, savedInstanceState);

            _rootView = this.BindingInflate(ResId, null);
            StartDateTimeControl = _rootView.FindViewById<CustomDateTimePickerControl>(Resource.Id.abortion_date_picker);
            _abortionGroupComobox = _rootView.FindViewById<MvxAppCompatSpinner>(Resource.Id.abortionComboBox);
            
            return _rootView;
        }

        protected override void AddErrorsAction()
        {
            base.AddErrorsAction();          
            // The lambda defers the lookup, so it yields the spinner the field holds when the
            // error is handled, or null if OnCreateView has not run.
            ErrorsAction.Add(ErrorTypes.AbortionGroup, () => _abortionGroupComobox);
        }
    }
}
