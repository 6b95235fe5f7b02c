/*
 * Base for event screens that wait for an NFC tag scan. After the inherited OnCreateView it starts
 * loading the scan GIF on the UI thread. It also exposes a bindable DeleteDialogViewModel property
 * that turns each non-null model into a shown DeleteDialog. Subclasses must assign _nfcGifImage in
 * their own OnCreateView for the animation to play.
 */
using System;
using Android.OS;
using Android.Views;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.EventActions;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Seldetro.Core.ViewModels.EventActions.Tags;
using Felipecsl.GifImageViewLib;
using Seldetro.Core.ViewModels.NFC;
using Seldetro.Core.ViewModels.WorkingList.Dialogs;
using Seldetro.Droid.CustomControls.Dialogs.WorkingList;
using MvvmCross;
using Seldetro.Core.IProviders;
using Android.App;
using Android.Bluetooth;

namespace Seldetro.Droid.Views.Frags.EventActions.Tags
{
    public class NfcTagScanActionView<T> : BaseActionView<T> where T : ActionBaseViewModel
    {
        DeleteDialog _deleteDialog;
        /// <summary>
        /// Set by subclasses after this class's OnCreateView returns. While it is null, the loaded
        /// GIF is not applied.
        /// </summary>
        protected Felipecsl.GifImageViewLib.GifImageView _nfcGifImage;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var rootView = base.OnCreateView(inflater, container, savedInstanceState);

            SetNfcAnimation();

            return rootView;            
        }

        DeleteDialogViewModel _deleteDialogViewModel;
        public DeleteDialogViewModel DeleteDialogViewModel
        {
            set
            {
                _deleteDialogViewModel = value;
                // Assigning null stores null but leaves any open dialog on screen.
                if (_deleteDialogViewModel != null)
                {
                    // Closes the previous dialog so only one is shown when a new model arrives.
                    _deleteDialog?.Dismiss();
                    _deleteDialog = new DeleteDialog()
                    {
                        ViewModel = _deleteDialogViewModel
                    };

                    // Shown through this fragment's FragmentManager in a new transaction, under
                    // the tag confirmNfcSettingsDialog.
                    _deleteDialog.Show(FragmentManager.BeginTransaction(), "confirmNfcSettingsDialog");
                }
            }
            get => _deleteDialogViewModel;
        }

        private void SetNfcAnimation()
        {
            // The null check and SetBytes run after the await, so they use whatever _nfcGifImage
            // holds once the bytes are loaded.
            Activity.RunOnUiThread(async () =>
            {
                // Resolves the resources provider from the MvvmCross IoC container on each call
                // and loads the named GIF as a byte array.
                var nfc = await Mvx.IoCProvider.Resolve<IResourcesProvider>().GetGifAnimationByteArrayAsync("nfc_scan_animation");
                if (_nfcGifImage != null)
                {
                    _nfcGifImage.SetBytes(nfc);
                    _nfcGifImage.StartAnimation();
                }
            });
        }
    }
}
