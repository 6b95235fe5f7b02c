/*
 * RENREVEL tag assignment screen built on the NFC scan base. It inflates its own layout and picks
 * out the tag auto-complete, the assignment date picker and the GIF view. It binds the NFC message
 * dialog model to the inherited DeleteDialogViewModel property and maps the invalid tag number
 * error to the auto-complete. The base call comes before _nfcGifImage is assigned here, so the
 * animation plays only if the field is set before the base's asynchronous GIF load completes.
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
using Seldetro.Droid.CustomControls;
using Seldetro.Core.Models.Enums.Error;
using Android.Text;
using Felipecsl.GifImageViewLib;
using Seldetro.Core.ViewModels.NFC;
using Seldetro.Core.ViewModels.WorkingList.Dialogs;
using Seldetro.Droid.CustomControls.Dialogs.WorkingList;
using Android.App;
using MvvmCross.Binding.BindingContext;
using Seldetro.Core.Models.Enums;
using Seldetro.Droid.CustomControls.DateTime;

namespace Seldetro.Droid.Views.Frags.EventActions.Tags
{
    /// <summary>
    /// RENREVEL tag assignment with an NFC scan animation. The base class starts loading the GIF during
    /// its OnCreateView.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("AssignRenrevelTagActionView")]
    public class AssignRenrevelTagActionView : NfcTagScanActionView<AssignRenrevelTagActionViewModel>
    {
        private View _rootView;
        private CustomAutoCompleteTextView _selectTagAutoComplete;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            _rootView = this.BindingInflate(Resource.Layout.fragment_assign_renrevel, null);
            _selectTagAutoComplete = _rootView.FindViewById<CustomAutoCompleteTextView>(Resource.Id.assignTagAutoComplete);
            StartDateTimeControl = _rootView.FindViewById<CustomDateTimePickerControl>(Resource.Id.assignTag_date_picker);
            // Assigned after the base call. If the GIF bytes arrived before this line ran, the
            // base found the field null and skipped the animation.
            _nfcGifImage = _rootView.FindViewById<Felipecsl.GifImageViewLib.GifImageView>(Resource.Id.gifImageView);

            return _rootView;
        }

        protected override void BindViewModelExtension(MvxFluentBindingDescriptionSet<BaseActionView<AssignRenrevelTagActionViewModel>, ActionBaseViewModel> set)
        {
            // Each time the NFC view model's MessageDialogViewModel changes, this binding assigns
            // it to DeleteDialogViewModel, which shows it as a DeleteDialog when it is non-null.
            // The cast assumes the bound view model is an AssignRenrevelTagActionViewModel.
            set.Bind(this)
                    .For(v => v.DeleteDialogViewModel)
                    .To(vm => ((AssignRenrevelTagActionViewModel)vm).NfcViewModel.MessageDialogViewModel);
        }

        protected override void AddErrorsAction()
        {
            base.AddErrorsAction();
            // The lambda reads _selectTagAutoComplete when the error is raised, so it returns the
            // view found in OnCreateView.
            ErrorsAction.Add(ErrorTypes.TagNumberNotValid, () => _selectTagAutoComplete);
        }
    }
}
