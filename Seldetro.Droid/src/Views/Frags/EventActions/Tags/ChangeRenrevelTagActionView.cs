/*
 * RENREVEL tag change screen built on NfcTagScanActionView: the base call queues the NFC animation
 * load. This view then inflates fragment_change_renrevel, keeps the tag entry field for error
 * highlighting, passes the date picker to the base class and stores the GIF view that the queued
 * work will animate. BindViewModelExtension routes dialogs from the NFC view model to the
 * confirmation dialog property.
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
using Seldetro.Core.ViewModels.EventActions.Tags;
using Seldetro.Core.Models.Enums.Error;
using Seldetro.Droid.CustomControls;
using Android.Text;
using Felipecsl.GifImageViewLib;
using Seldetro.Droid.CustomControls.Dialogs.WorkingList;
using Seldetro.Core.ViewModels.NFC;
using Seldetro.Core.ViewModels.WorkingList.Dialogs;
using Android.App;
using MvvmCross.Binding.BindingContext;
using Seldetro.Core.Models.Enums;
using Seldetro.Droid.CustomControls.DateTime;

namespace Seldetro.Droid.Views.Frags.EventActions.Tags
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("ChangeRenrevelTagActionView")]
    public class ChangeRenrevelTagActionView : NfcTagScanActionView<ChangeRenrevelTagActionViewModel>
    {
        private View _rootView;
        /// <summary>
        /// No length filter is applied to this field, unlike the RFID screens, so its limit comes
        /// from the layout alone.
        /// </summary>
        private CustomAutoCompleteTextView _selectTagAutoComplete;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Must stay first: it queues the GIF load, which later reads the _nfcGifImage field
            // assigned below.
            base.OnCreateView(inflater, container, savedInstanceState);

            _rootView = this.BindingInflate(Resource.Layout.fragment_change_renrevel, null);
            _selectTagAutoComplete = _rootView.FindViewById<CustomAutoCompleteTextView>(Resource.Id.ChangeTagAutoComplete);
            StartDateTimeControl = _rootView.FindViewById<CustomDateTimePickerControl>(Resource.Id.changedTag_date_picker);
            // Must be set before the posted animation callback runs; if it is still null then, no
            // animation plays.
            _nfcGifImage = _rootView.FindViewById<Felipecsl.GifImageViewLib.GifImageView>(Resource.Id.gifImageView);

            return _rootView;
        }

        /// <summary>
        /// Adds one binding to the set the base class prepares. The cast matches the view model
        /// type this fragment is declared with.
        /// </summary>
        protected override void BindViewModelExtension(MvxFluentBindingDescriptionSet<BaseActionView<ChangeRenrevelTagActionViewModel>, ActionBaseViewModel> set)
        {
            // Binds the NFC view model's message dialog to DeleteDialogViewModel; each non-null
            // value opens a confirmation dialog.
            set.Bind(this)
                    .For(v => v.DeleteDialogViewModel)
                    .To(vm => ((ChangeRenrevelTagActionViewModel)vm).NfcViewModel.MessageDialogViewModel);
        }

        protected override void AddErrorsAction()
        {
            base.AddErrorsAction();
            // Registers the tag entry field as the control for TagNumberNotValid errors, after the
            // base entries.
            ErrorsAction.Add(ErrorTypes.TagNumberNotValid, () => _selectTagAutoComplete);
        }
    }
}
