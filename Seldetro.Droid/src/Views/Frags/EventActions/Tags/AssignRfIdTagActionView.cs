/*
 * RFID tag assignment screen: the base OnCreateView runs first, then fragment_assign_rfid is
 * inflated with bindings. Its tag entry field is capped in length and kept as the target for
 * invalid tag number errors, and its date picker goes to the base class. Unlike the RENREVEL
 * screens, it derives straight from BaseActionView, so it sets up no NFC animation or confirmation
 * dialog.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.EventActions;
using Seldetro.Droid.Utiles;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Seldetro.Droid.CustomControls;
using Seldetro.Core.ViewModels.EventActions.Tags;
using Android.Text;
using Seldetro.Core.Models.Enums.Error;
using Seldetro.Droid.CustomControls.DateTime;

namespace Seldetro.Droid.Views.Frags.EventActions.Tags
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("AssignRfIdTagActionView")]
    public class AssignRfIdTagActionView : BaseActionView<AssignRfIdTagActionViewModel>
    {
        private View _rootView;
        /// <summary>
        /// Reassigned on each inflation, so the error lambda returns the current field.
        /// </summary>
        private CustomAutoCompleteTextView _selectTagAutoComplete;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            _rootView = this.BindingInflate(Resource.Layout.fragment_assign_rfid, null);
            // The layout must contain assignTagAutoComplete, since the filter call below
            // dereferences the result.
            _selectTagAutoComplete = _rootView.FindViewById<CustomAutoCompleteTextView>(Resource.Id.assignTagAutoComplete);
            // Limits the tag entry to 15 characters. SetFilters replaces any filters set in the
            // layout.
            _selectTagAutoComplete.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(15) });
            StartDateTimeControl = _rootView.FindViewById<CustomDateTimePickerControl>(Resource.Id.assignTag_date_picker);
            return _rootView;
        }

        /// <summary>
        /// Adds this screen's entry only after the base class has registered its own error actions.
        /// </summary>
        protected override void AddErrorsAction()
        {
            base.AddErrorsAction();
            // TagNumber errors highlight the tag entry field.
            ErrorsAction.Add(ErrorTypes.TagNumberNotValid, () => _selectTagAutoComplete);
        }
    }
}
