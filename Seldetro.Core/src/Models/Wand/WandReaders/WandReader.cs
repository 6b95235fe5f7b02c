/*
 * Base class for Bluetooth wand readers. Connect selects a wand, checks its type and firmware,
 * sets the subclass's ReadMode and then starts a background loop that polls the wand about once a
 * second. The loop splits each reply into lines. It hands the contents of "OK(" lines to the
 * subclass's OnReadIncoming and beeps on "ERR(" lines other than tag timeouts. Bluetooth failures
 * go to OnError, which then stops the loop. Disconnect cancels the loop and closes the link.
 * PairTags records a tag replacement event and returns a translated error message, which stays
 * null or empty on success.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Infra;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Enums.Error;
using Seldetro.Core.Models.Errors;
using Seldetro.Core.Models.Events.MetaData;
using Seldetro.Core.Models.Events.NonLactation;
using Seldetro.Core.Models.Responses;
using Seldetro.Core.Models.Search;
using DateTime = System.DateTime;

namespace Seldetro.Core.Models.Wand.WandReaders
{
    public abstract class WandReader
    {
        protected IWandService WandService;
        protected IAppServices AppServices;
        /// <summary>
        /// The outer task only wraps the async loop, so it finishes at the loop's first await; the
        /// inner task is the loop itself.
        /// </summary>
        private Task<Task> _wandReadsTask;
        private CancellationTokenSource _wandReadsCancellationTokenSource;

        public Func<BluetoothError, Task> OnError { get; set; }
        public abstract event NewReadItemDelegate OnNewReadItem;

        protected WandReader(IAppServices appServices)
        {
            // The wand service comes from the MvvmCross IoC container, not from the constructor
            // arguments.
            WandService = MvvmCross.Mvx.IoCProvider.Resolve<IWandService>();
            AppServices = appServices;
        }

        public async Task<BluetoothError> Connect()
        {
            var (currentWands, bluetoothError) = await WandDeviceHelper.GetWands();
            if (bluetoothError != BluetoothError.None)
            {
                return bluetoothError;
            }

            // If there is no current wand, or the current one is not among the wands just found,
            // the first found wand becomes current.
            if (WandDeviceHelper.CurrentWandDevice == null || !currentWands.Any(device => device.Address == WandDeviceHelper.CurrentWandDevice.Address))
            {
                await WandDeviceHelper.SetCurrent(currentWands.First());
            }

            var wandType = WandDeviceHelper.GetWandType(WandDeviceHelper.CurrentWandDevice?.Name);
            // Agrident wands are accepted only in EID-only read mode, and this check comes before
            // any connection is opened.
            if (wandType == WandType.Agrident && ReadMode != (int)WandReadMode.ReadEidOnly)
            {
                return BluetoothError.UnsupportedAction;
            }
            
            bluetoothError = await WandService.ConnectAsync(WandDeviceHelper.CurrentWandDevice?.Address);
            if (bluetoothError != BluetoothError.None)
            {
                return bluetoothError;
            }

            var version = await WandService.GetVersion();
            // The minimum firmware depends on the wand type, and a wand that reports no version
            // counts as incompatible.
            var minimumFirmwareVersion = wandType == WandType.Agrident ? AppConsts.Wand.MinimumAgridentFirmwareVersion : AppConsts.Wand.MinimumValbelioFirmwareVersion;
            if (version == null || version < minimumFirmwareVersion)
            {
                return BluetoothError.WandNotCompatible;
            }

            bluetoothError = await WandService.ChangeReadModeAsync(ReadMode);
            if (bluetoothError != BluetoothError.None)
            {
                return bluetoothError;
            }

            // The read loop starts only once every earlier step has returned BluetoothError.None.
            StartWandReadTask();

            return BluetoothError.None;
        }

        public async Task Disconnect()
        {
            // Cancelling only raises the flag that the loop checks at the top of each pass, so a
            // read already in progress finishes first.
            _wandReadsCancellationTokenSource?.Cancel();
            await WandService.DisconnectAsync();
        }

        public async Task GoToSettings()
        {
            await WandService.GoToSettingsAsync();
        }
        
        /// <summary>
        /// Parses the error JSON under its "Result" property and translates the key of the first
        /// failure. If nothing parses or there are no failures, it returns an empty string.
        /// </summary>
        protected virtual string SetErrorMessage(string errorString)
        {
            string errorResult = "";
            var error = JsonHelper.DeSerializerResponse<ErrorModelResult>(errorString, "Result")?.Failures.FirstOrDefault();
            
            if (error != null)
                errorResult = ErrorHelper.GetErrorTypeTranslation(error.Key);

            return errorResult;
        }
        
        /// <summary>
        /// Loads all search entities and returns the first whose RFID tag equals eidTag exactly, or
        /// null when the call has no data or nothing matches.
        /// </summary>
        protected async Task<SearchEntity> GetSearchEntityByEidTag(string eidTag)
        {
            var searchEntityResult = await AppServices.DataService.GetSearchEntities();
            if (searchEntityResult.HasData)
            {
                var item = searchEntityResult.Data?.Result?.Where(entity => entity.EntityRfidTagNumber == eidTag).ToList();
                if (item != null && item.Any())
                    return item.First();
            }

            return null;
        }

        public async Task<string> PairTags(string tagNumber, int animalId, EventType eventType,TagType tagType)
        {
            var now = DateTime.Now;
            // Removes the milliseconds from the event time, for example 10:15:30.742 becomes
            // 10:15:30.000.
            now = now.AddMilliseconds(now.Millisecond * -1);
            var cowEvent = new TagReplacementEventModel
            {
                StartDateTime = now,
                AnimalId = animalId,
                Type = EventType.ReplaceTag,
                Tag = new TagModel
                {
                    TagNumber = tagNumber,
                    TagType = tagType
                }
            };

            var data = await AppServices.DataService.CreateEvent(cowEvent);

            string errorMessage = null;

            // A transport error message comes first. Otherwise the key of the first failure in the
            // result is translated. The analytics event is tracked only when neither produces a
            // message.
            if (data.HasError && !string.IsNullOrEmpty(data.ErrorMessage))
            {
                errorMessage = SetErrorMessage(data.ErrorMessage);
            }
            else if (data.Data?.Result?.Failures != null && data.Data.Result.Failures.Any())
            {
                errorMessage = ErrorHelper.GetErrorTypeTranslation(data.Data.Result.Failures.First().Key);
            }

            if (string.IsNullOrEmpty(errorMessage))
            {
                AppServices.AnalyticBizModelProvider.TrackEvent("wand", "tag_assigned", "tag_assigned");
            }

            return errorMessage;
        }

        private void StartWandReadTask()
        {
            _wandReadsCancellationTokenSource = new CancellationTokenSource();
            // The token given to the Task constructor only stops a start that was already
            // cancelled; the loop itself polls IsCancellationRequested.
            _wandReadsTask = new Task<Task>(WandReadsTask, _wandReadsCancellationTokenSource.Token);
            _wandReadsTask.Start();
        }

        private async Task WandReadsTask()
        {
            while (!_wandReadsCancellationTokenSource.IsCancellationRequested)
            {
                try
                {
                    if (WandDeviceHelper.CurrentWandDevice != null)
                    {
                        var (text, bluetoothError) = await WandService.ReadDataAsync();

                        if (bluetoothError == BluetoothError.None && !string.IsNullOrEmpty(text))
                        {
                            // One read may carry several CRLF-separated lines. Splitting
                            // "OK(123)\r\n" gives "OK(123)" and an empty piece, and empty pieces
                            // are skipped.
                            var splitted = text.Split(new[] { "\r\n" }, StringSplitOptions.None);
                            foreach (var s1 in splitted)
                            {
                                if (!string.IsNullOrEmpty(s1))
                                {
                                    if (s1.StartsWith("OK("))
                                    {
                                        if (OnReadIncoming != null)
                                        {
                                            // The line is passed to the regex helper with its CRLF
                                            // put back, and only the extracted inner text reaches
                                            // the subclass.
                                            await OnReadIncoming?.Invoke(RegexHelper.GetInsideWandResponseOk($"{s1}\r\n"));
                                        }
                                    }
                                    else if (s1.StartsWith("ERR(") && !s1.Contains("ERR(TAG_TIME_OUT)"))
                                    {
                                        await WandService.BeepAsync(400, 300, 3, true);
                                    }
                                }
                            }
                        }
                        else if (bluetoothError != BluetoothError.None && OnError != null)
                        {
                            // After a read error with a handler attached, the handler runs and the
                            // loop stops. Without a handler, polling continues.
                            await OnError.Invoke(bluetoothError);
                            _wandReadsCancellationTokenSource.Cancel();
                        }
                    }

                    // The one-second pause also applies while no current wand is set.
                    await Task.Delay(1000);
                }
                catch
                {
                    // Any exception is reported as FailedToConnect and stops the loop if a handler
                    // exists. Otherwise the loop runs again at once, because the delay was
                    // skipped.
                    if (OnError != null)
                    {
                        await OnError.Invoke(BluetoothError.FailedToConnect);
                        _wandReadsCancellationTokenSource.Cancel();
                    }
                }
            }
        }

        /// <summary>
        /// The mode is sent to the wand during Connect and also decides whether an Agrident wand is
        /// accepted.
        /// </summary>
        protected abstract int ReadMode { get; }

        /// <summary>
        /// Receives the text found inside each "OK(...)" response line.
        /// </summary>
        protected abstract Func<string, Task> OnReadIncoming { get; }
        public delegate Task NewReadItemDelegate(object item);
    }
}
