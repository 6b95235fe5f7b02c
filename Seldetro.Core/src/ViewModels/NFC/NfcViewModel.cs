/*
 * Wraps an NFC provider for a screen that reads tags. The constructor stores the callback for read
 * tags and, by default, sets IsNfcVisible from whether the device has NFC. Starting a scan hands
 * the provider three callbacks: permission requests open a dialog built from localized text, read
 * tags go to the stored callback, and scan status updates IsNfcScanning when auto-adjust is on.
 * Dispose disposes the provider and drops the callback.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Infra;
using Seldetro.Core.Interfaces;
using Seldetro.Core.IProviders;
using Seldetro.Core.ViewModels.WorkingList.Dialogs;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Seldetro.Core.ViewModels.NFC
{
    [Versioning(ViewModelType.NfcViewModel, "1.0")]
    public class NfcViewModel : MvxNotifyPropertyChanged, IDisposable
    {
        #region Fields

        private DeleteDialogViewModel _messageDialogViewModel;
        private Action<string> _onTagReadAction;
        private readonly bool _autoAdjustIsScanning;
        /// <summary>
        /// Resolved on first use. The provider below is also lazy, so with withAbilityCheck false
        /// it is not resolved until a scan or Dispose.
        /// </summary>
        private readonly Lazy<ILocalizationService> _localizationService = new Lazy<ILocalizationService>(AppServices.GetIocDependcy<ILocalizationService>);

        public Lazy<INfcProvider> NfcProvider = new Lazy<INfcProvider>(() => Mvx.IoCProvider.Resolve<INfcProvider>());

        private bool _isNfcVisible;

        private bool _isNfcScanning;

        private ICommand _startNfcScan;

        #endregion

        #region Properties

        public DeleteDialogViewModel MessageDialogViewModel
        {
            get => _messageDialogViewModel;
            set => SetProperty(ref _messageDialogViewModel, value);
        }

        public Action<string> OnTagReadAction
        {
            get => _onTagReadAction;
            set => SetProperty(ref _onTagReadAction, value);
        }

        public bool IsNfcVisible
        {
            get => _isNfcVisible;
            set => SetProperty(ref _isNfcVisible, value);
        }

        public bool IsNfcScanning
        {
            get => _isNfcScanning;
            set => SetProperty(ref _isNfcScanning, value);
        }

        public ICommand StartNfcScanCommand => _startNfcScan ?? (_startNfcScan = new MvxAsyncCommand(StartScanAsync));

        #endregion

        #region Constructors

        public NfcViewModel(Action<string> onTagRead, bool withAbilityCheck = true, bool autoAdjustIsScanning = true)
        {
            if (withAbilityCheck)
            {
                // Reading Value here resolves the provider right away.
                IsNfcVisible = NfcProvider.Value.DeviceHasNfc();
            }
            
            OnTagReadAction = onTagRead;
            _autoAdjustIsScanning = autoAdjustIsScanning;
        }

        #endregion

        #region Public Methods

        public void Dispose()
        {
            // Resolves the provider if it was never used, then disposes it.
            NfcProvider.Value.Dispose();
            OnTagReadAction = null;
        }

        #endregion

        #region Private
        
        private void AskPermission(Func<Task> arg)
        {
            // The provider's action is handed to a new dialog exposed through
            // MessageDialogViewModel for the view to show.
            MessageDialogViewModel = new DeleteDialogViewModel(_localizationService.Value.TextSource["NfcScan_ScanNfcTagHeader"], _localizationService.Value.TextSource["NfcScan_Paragraph1"], arg, true);
        }
        
        private void OnScanStatusChanged(bool scan)
        {
            IsNfcScanning = scan;
        }
        
        private async Task StartScanAsync()
        {
            NfcProvider.Value.AskPermission = AskPermission;
            // The callback is copied when the scan starts, so a later change to OnTagReadAction
            // takes effect only on the next scan.
            NfcProvider.Value.OnTagRead = OnTagReadAction;
            // Null when auto-adjust is off, which leaves IsNfcScanning to the caller.
            NfcProvider.Value.DidStartScan = _autoAdjustIsScanning ? OnScanStatusChanged : (Action<bool>)null;

            try
            {
                await NfcProvider.Value.ScanNfcTag();
            }
            catch (OperationCanceledException)
            {
                return;
            }
        }

        #endregion
    }
}
