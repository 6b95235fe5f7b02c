/*
 * Runs a wand scan session: Initialize loads the paired wands and opens the action picker, whose
 * callback StartAction drops any running reader, builds one for the chosen action, hooks its
 * handlers and connects it. While connected, a scanning dialog waits; each read reaches
 * OnNewReadItem, which closes that dialog and then adds a report item or opens an assign or cow
 * card dialog. Errors and the scanning timeout open dialogs that rerun StartAction with the kept
 * action and working list, and so does a change of wand. A non-null _wandReader marks a running
 * reader; StopReader clears it and detaches its handlers.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Wand;
using Seldetro.Core.Models.Wand.WandReaders;
using Seldetro.Core.Models.WorkingList;
using Seldetro.Core.Models.WorkingList.ApiModels;
using Seldetro.Core.ViewModels.Wand.Dialogs;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Seldetro.Core.ViewModels.Wand
{
    /// <summary>
    /// The wand scan session: the user picks an action, the current wand is connected in the
    /// matching read mode, and every read is handled by a dialog and added to the result report.
    /// </summary>
    [Versioning(ViewModelType.WandResultReportViewModel, "1.0")]
    public class WandResultReportViewModel : BaseViewModel<InitParams>
    {
        /// <summary>
        /// Read modes of the wand, as WandReadMode numbers them.
        /// </summary>
        private const int ReadRenrevelOnly = (int)WandReadMode.ReadRenrevelOnly;
        private const int ReadEidOnly = (int)WandReadMode.ReadEidOnly;

        /// <summary>
        /// Only one dialog is held at a time, and each step of the session replaces it.
        /// </summary>
        private IDialogViewModel _currentDialogVm;
        private List<BluetoothDeviceModel> _pairedWandDevicesList;
        private ObservableCollection<WandResultReportItem> _resultReportItems;
        private WandActionType _selectedAction;
        private WorkingListApiModel _selectedWorkingList;
        private WandReader _wandReader;
        private ICommand _selectActionCommand;

        public IDialogViewModel CurrentDialogVm
        {
            get => _currentDialogVm;
            set => SetProperty(ref _currentDialogVm, value);
        }

        public List<BluetoothDeviceModel> PairedWandDevicesList
        {
            get => _pairedWandDevicesList;
            set => SetProperty(ref _pairedWandDevicesList, value);
        }

        public ObservableCollection<WandResultReportItem> ResultReportItems
        {
            get => _resultReportItems;
            set => SetProperty(ref _resultReportItems, value);
        }

        /// <summary>
        /// False while there is no login data.
        /// </summary>
        public bool IsQuickSortAvailable => AppServices.LoginService.LoginData?.IsSortingEnabled ?? false;

        public ICommand SelectActionCommand => _selectActionCommand ?? (_selectActionCommand = new MvxAsyncCommand(ShowActionSelect));

        public override async Task Initialize()
        {
            await base.Initialize();
            Title = TextSource["Menu_Wand"];
            // Created before any reader starts, since AddResultReportItem inserts into it.
            ResultReportItems = new ObservableCollection<WandResultReportItem>();
            AppServices.AnalyticBizModelProvider.TrackView("wand", AppServices.BizModelRepository.IsFinishingPackage);

            await WandDeviceHelper.InitializeHelper();
            var (paired, _) = await WandDeviceHelper.GetWands();
            // A null result leaves an empty list, so bindings never see null.
            PairedWandDevicesList = paired ?? new List<BluetoothDeviceModel>();

            await ShowActionSelect();
        }

        /// <summary>
        /// Selecting another wand reconnects the running action to it.
        /// </summary>
        public async void OnSelectedWandDeviceChanged(string address)
        {
            // The method is async void, so every failure is caught and logged here instead of
            // escaping.
            try
            {
                await WandDeviceHelper.SetCurrent(address);
                // Only a running session is reconnected; before an action is chosen the new wand
                // is just stored as current.
                if (_wandReader != null)
                {
                    await StartAction(_selectedAction, _selectedWorkingList);
                }
            }
            catch (Exception ex)
            {
                AppServices.LogService.HandleException(ex);
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            (CurrentDialogVm as WandScanningViewModel)?.CloseDialog();
            // Not awaited, since destruction does not wait; StopReader detaches the handlers
            // synchronously, before its first await.
            StopReader().SafeFireAndForget();
        }

        private async Task ShowActionSelect()
        {
            IsLoading = true;
            try
            {
                var workingLists = await AppServices.DataService.GetWorkingLists();
                // The picker gets null instead of the lists when the call fails or returns no
                // data; StartAction is its callback.
                CurrentDialogVm = new WandActionSelectViewModel(workingLists != null && workingLists.SucessWithData ? workingLists.Data : null, StartAction);
            }
            finally
            {
                IsLoading = false;
            }
        }

        private async Task StartAction(WandActionType actionType, WorkingListApiModel workingList)
        {
            // Stopping first keeps a single connected reader and detaches the old reader's
            // handlers before new ones are attached.
            await StopReader();

            _selectedAction = actionType;
            _selectedWorkingList = workingList;

            switch (actionType)
            {
                // A working list action without a list falls to the default case: the unsupported
                // dialog is shown and no reader is created.
                case WandActionType.WorkingList when workingList != null:
                    var workingListReader = new WorkingListWandReader(AppServices, isLoading => IsLoading = isLoading, workingList.Id);
                    // The list's results are fetched before connecting, and the reader drives
                    // IsLoading through the callback it was given.
                    await workingListReader.FetchWorkingListResults();
                    _wandReader = workingListReader;
                    break;
                case WandActionType.AssignEid:
                    _wandReader = new TagWandReader(AppServices, ReadEidOnly);
                    break;
                case WandActionType.AssignFlex:
                    _wandReader = new TagWandReader(AppServices, ReadRenrevelOnly);
                    break;
                default:
                    CurrentDialogVm = new WandUnsupportedActionViewModel();
                    return;
            }

            // Handlers are attached before Connect, so they are already in place when the wand is
            // connected.
            _wandReader.OnError = OnWandError;
            _wandReader.OnNewReadItem += OnNewReadItem;

            IsLoading = true;
            BluetoothError error;
            try
            {
                error = await _wandReader.Connect();
            }
            finally
            {
                IsLoading = false;
            }

            // A failed connect shows the error dialog in place of the scanning one.
            if (error != BluetoothError.None)
            {
                await OnWandError(error);
                return;
            }

            CurrentDialogVm = new WandScanningViewModel(OnScanningTimeout);
        }

        /// <summary>
        /// No tag was read in time (the scanning dialog's timer, off the UI thread): the wand is let
        /// go, and the user begins a new action or resumes this one.
        /// </summary>
        private Task OnScanningTimeout()
        {
            // The dialog change is dispatched to the main thread because the timer calls in from
            // another thread.
            return Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() =>
            {
                // Not awaited; StopReader clears _wandReader synchronously, so a restart from the
                // resume dialog finds no reader left to stop.
                StopReader().SafeFireAndForget();
                CurrentDialogVm = new WandResumeActionViewModel(ShowActionSelect, () => StartAction(_selectedAction, _selectedWorkingList));
            });
        }

        private async Task StopReader()
        {
            var reader = _wandReader;
            // Cleared before the await, so a second call during the disconnect returns at once
            // instead of disconnecting twice.
            _wandReader = null;
            if (reader == null)
            {
                return;
            }

            // Handlers are detached before the disconnect, so late reads or errors no longer reach
            // this view model.
            reader.OnNewReadItem -= OnNewReadItem;
            reader.OnError = null;
            (reader as WorkingListWandReader)?.StopFetch();
            await reader.Disconnect();
        }

        private async Task OnNewReadItem(object item)
        {
            (CurrentDialogVm as WandScanningViewModel)?.CloseDialog();
            switch (item)
            {
                case WorkingListAnimalData animalData:
                    // Unassigned reads become error items titled with the not-found text and with
                    // their content hidden; a flex tag number of 0 is shown as none.
                    var resultItem = new WandResultReportItem
                    {
                        AnimalId = animalData.AnimalId,
                        AnimalName = animalData.AnimalName,
                        Title = animalData.Unassigned ? TextSource["WandError_AnimalNotFound"] : animalData.AnimalName,
                        EidTagNumber = animalData.RfIdTagNumber,
                        FlexTagNumber = animalData.RenrevelTagNumber == 0 ? null : animalData.RenrevelTagNumber.ToString(),
                        HasError = animalData.Unassigned,
                        ShowContent = !animalData.Unassigned
                    };
                    // Unassigned items open their own result dialog; the others open the mini cow
                    // card below instead.
                    await AddResultReportItem(resultItem, animalData.Unassigned);
                    if (!animalData.Unassigned)
                    {
                        CurrentDialogVm = new WandMiniCowCardViewModel(animalData);
                    }
                    break;
                // Tag numbers are routed by the chosen action; a string read during a working list
                // action matches no case and is ignored.
                case string tagNumber when _selectedAction == WandActionType.AssignEid:
                    // The assign dialog gets the live reader and reports its outcome through
                    // AddResultReportItem; it is initialized before it is shown.
                    var assignEid = new WandAssignEidTagViewModel(tagNumber, _wandReader, AddResultReportItem);
                    await assignEid.InitializeViewModel();
                    CurrentDialogVm = assignEid;
                    break;
                case string tagNumber when _selectedAction == WandActionType.AssignFlex:
                    var assignFlex = new WandAssignFlexTagViewModel(tagNumber, _wandReader, AddResultReportItem);
                    await assignFlex.InitializeViewModel();
                    CurrentDialogVm = assignFlex;
                    break;
            }
        }

        /// <summary>
        /// Newest results come first; with showDialog the item is also shown in its own dialog.
        /// </summary>
        private Task AddResultReportItem(WandResultReportItem item, bool showDialog)
        {
            ResultReportItems.Insert(0, item);
            if (showDialog)
            {
                CurrentDialogVm = new WandResultItemDialogViewModel(item, _selectedAction, false);
            }

            // The work is synchronous; the Task return only matches the callback shape the assign
            // dialogs are given.
            return Task.CompletedTask;
        }

        private Task OnWandError(BluetoothError error)
        {
            // An unsupported action gets its own dialog, with no retry.
            if (error == BluetoothError.UnsupportedAction)
            {
                CurrentDialogVm = new WandUnsupportedActionViewModel();
                return Task.CompletedTask;
            }

            // Other errors show a retry dialog whose text key is built from the error's enum name,
            // so each BluetoothError member needs an Enum_BluetoothError_ entry; retry reruns
            // StartAction with the kept action and list.
            CurrentDialogVm = new WandErrorDialogViewModel(
                TextSource["General_Failed"],
                TextSource[$"Enum_BluetoothError_{error}"],
                () => StartAction(_selectedAction, _selectedWorkingList),
                TextSource["General_TryAgain"],
                true);
            return Task.CompletedTask;
        }
    }
}
