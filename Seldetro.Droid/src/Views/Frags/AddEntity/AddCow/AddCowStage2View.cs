/*
 * Shows the second step of the add-cow wizard: the calving date picker, the tag-number
 * autocomplete and an animated NFC scan image. Its field views are registered under error field
 * names so the base class can highlight them. The image bytes are loaded from the resources
 * provider and played on the UI thread. A binding to NfcViewModel.MessageDialogViewModel turns
 * each non-null dialog view model that the view model publishes into a DeleteDialog shown over
 * this fragment, replacing any dialog already open.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Seldetro.Core.ViewModels.AddEntity.Animal;
using Seldetro.Core.ViewModels.AddEntity.Group;
using Seldetro.Droid.Adapters;
using Seldetro.Droid.CustomControls;
using Seldetro.Droid.CustomControls.Dialogs.WorkingList;
using Seldetro.Droid.CustomControls.Pager;
using Seldetro.Droid.CustomViews;
using Seldetro.Droid.Utiles;
using Felipecsl.GifImageViewLib;
using MvvmCross;
using MvvmCross.Droid.Support.V4;
using System;
using Seldetro.Core.IProviders;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.ViewModels.WorkingList.Dialogs;
using Seldetro.Droid.CustomControls.DateTime;
using Android.Content;
using Seldetro.Core.ViewModels.WorkingList;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Base;

namespace Seldetro.Droid.Views.Frags.AddEntity.AddCow
{
    public class AddCowStage2View : AddCowStageBase
    {
        private CustomDateTimePickerControl _calvingDatePicker;
        private CustomAutoCompleteTextView _customAutoCompleteRenrevelTagNumber;
        private Felipecsl.GifImageViewLib.GifImageView _nfcGifImage;


        private DeleteDialog _deleteDialog;
        private DeleteDialogViewModel _deleteDialogViewModel;

        /// <summary>
        /// Target of the binding set up in BindViewModel; assigning it a non-null value is what
        /// opens the dialog.
        /// </summary>
        public DeleteDialogViewModel DeleteDialogViewModel
        {
            get => _deleteDialogViewModel;
            set
            {
                _deleteDialogViewModel = value;

                // A null value only updates the field; any dialog already on screen stays open.
                if (_deleteDialogViewModel is null)
                    return;

                // The previous dialog is dismissed first, so two dialogs are never stacked.
                _deleteDialog?.Dismiss();

                _deleteDialog = new DeleteDialog()
                {
                    ViewModel = _deleteDialogViewModel
                };

                // Shown through a new transaction on this fragment's FragmentManager under the tag
                // "confirmNfcSettingsDialog".
                _deleteDialog.Show(FragmentManager.BeginTransaction(), "confirmNfcSettingsDialog");
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
            Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var rootView = this.BindingInflate(Resource.Layout.add_cow_stage_2, null);

            _calvingDatePicker = rootView.FindViewById<CustomDateTimePickerControl>(Resource.Id.add_cow_stage2_ctdtpc_calving_date);
            _customAutoCompleteRenrevelTagNumber = rootView.FindViewById<CustomAutoCompleteTextView>(Resource.Id.add_cow_input_cacte_renrevel_tag_number);
            _nfcGifImage = rootView.FindViewById<Felipecsl.GifImageViewLib.GifImageView>(Resource.Id.add_cow_stage2_giv_nfc);

            // Runs after the image view is found, since the UI-thread action writes into
            // _nfcGifImage.
            SetNfcAnimation();

            rootView.FindViewById<TextView>(Resource.Id.add_cow_stage1_test_etbox_access_nfc_device).Visibility = ViewStates.Gone;

            AddErrorsAction();

            // This fragment's own binding, separate from the HasError binding that the base class
            // applies in its OnCreateView; both bindings stay active.
            BindViewModel();

            return rootView;
        }

        protected override void AddErrorsAction()
        {
            TagForView.Clear();

            // Keys must match the field names the view model reports in its errors, including the
            // dotted "renrevelTag.tagNumber".
            TagForView.Add("renrevelTag.tagNumber", _customAutoCompleteRenrevelTagNumber);
            TagForView.Add("calvingDate", _calvingDatePicker);
        }

        private void SetNfcAnimation()
        {
            // Activity is read once here, on the calling thread, and its RunOnUiThread queues the
            // loading work.
            var activity = Activity;

            // The lambda is async, so the queued action returns at its first await; the bytes are
            // set and the animation started only after loading completes.
            System.Action UIThreadAction = async () =>
            {
                byte[] gifNfcAnimation = await Mvx.IoCProvider.Resolve<IResourcesProvider>()
                                                 .GetGifAnimationByteArrayAsync("nfc_scan_animation");

                _nfcGifImage.SetBytes(gifNfcAnimation);
                _nfcGifImage.StartAnimation();
            };

            activity.RunOnUiThread(UIThreadAction);

        }

        private void BindViewModel()
        {
            var set = this.CreateBindingSet<AddCowStage2View, AddCowViewModel>();

            // Nested path: the view model's NfcViewModel must expose MessageDialogViewModel for
            // this property to receive values.
            set.Bind(this).For(v => v.DeleteDialogViewModel).To(vm => vm.NfcViewModel.MessageDialogViewModel);

            set.Apply();
        }
    }
}
