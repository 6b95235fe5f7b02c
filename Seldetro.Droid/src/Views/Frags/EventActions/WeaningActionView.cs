/*
 * Presents the weaning action screen as a fragment in the main view model's middle side panel. It
 * inflates the bound layout and passes the start date-time picker to the inherited
 * StartDateTimeControl. It also adds the weaning combo box as the target for two weaning-related
 * error types on top of the base class's error map.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Seldetro.Core.Models.Enums.Error;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.EventActions;
using Seldetro.Droid.CustomControls;
using Seldetro.Droid.CustomControls.DateTime;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.EventActions
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.middleSidePanelContainer, true)]
    [Register("WeaningActionView")]
    public class WeaningActionView :
        BaseActionView<WeaningActionViewModel>
    {
        private View _rootView;

        private CustomSpinner _weaningComobox;

        public override View OnCreateView(LayoutInflater inflater,
            ViewGroup container,
            Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            _rootView = this.BindingInflate(Resource.Layout.view_weaning_action, null);

            StartDateTimeControl = _rootView.FindViewById<CustomDateTimePickerControl>(Resource.Id.StartDateTimePickerControl);
            _weaningComobox = _rootView.FindViewById<CustomSpinner>(Resource.Id.weaningComobox);

            return _rootView;
        }

        /// <summary>
        /// Calls the base first so its entries stay in place, then adds this screen's entries.
        /// </summary>
        protected override void AddErrorsAction()
        {
            base.AddErrorsAction();

            // Both weaning errors resolve to the same spinner. The lambdas read the field only
            // when they are invoked, so they return whatever spinner the current view holds.
            ErrorsAction.Add(ErrorTypes.Weaning, () => _weaningComobox);
            ErrorsAction.Add(ErrorTypes.DiedDateAfterWeaningAction, () => _weaningComobox);
        }
    }
}
