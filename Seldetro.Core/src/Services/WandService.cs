/*
 * Talks to a wand device through the Bluetooth provider resolved from MvvmCross: it lists paired
 * wands, connects, sends text commands and reads replies. ReadDataAsync stitches partial reads
 * into whole messages ending in CR LF, holding fragments in _tempReceivedData between calls. It
 * also swallows one connection failure that follows a disconnect. Command helpers format a command
 * string and return the provider's BluetoothError. GetVersion sends a version command and polls
 * ReadDataAsync until a reply other than its echo arrives. IsWandAvailable is filled
 * asynchronously by Initialize, from a cached setting or the paired list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Interfaces;
using Seldetro.Core.IProviders;
using Seldetro.Core.Models.Wand;
using MvvmCross;

namespace Seldetro.Core.Services
{
    public class WandService : IWandService
    {
        private readonly IBluetoothProvider _bluetoothProvider;

        /// <summary>
        /// Holds the address of the last connect attempt. ReadDataAsync compares it with
        /// _disconnectedWandAddress to recognise a failure caused by DisconnectAsync.
        /// </summary>
        private string _currentWandAddress;
        private string _disconnectedWandAddress;

        public bool IsWandAvailable { get; private set; }

        /// <summary>
        /// Accumulates chunks of a message not yet ended with CR LF; it is emptied once the
        /// terminating chunk arrives.
        /// </summary>
        private string _tempReceivedData = string.Empty;

        public WandService()
        {
            _bluetoothProvider = Mvx.IoCProvider.Resolve<IBluetoothProvider>();
        }

        /// <summary>
        /// Because this is async void, callers cannot await it, and IsWandAvailable stays false
        /// until CheckWandAvailable completes.
        /// </summary>
        public async void Initialize()
        {
            IsWandAvailable = await CheckWandAvailable();
        }

        public async Task<(List<BluetoothDeviceModel>, BluetoothError)> GetPairedListAsync()
        {
            var (paired, error) = await _bluetoothProvider.GetPairedList();
            if (error == BluetoothError.None)
            {
                // An empty list with no error is reported as NoPairedWand. A null list falls
                // through and yields null wands with the original error.
                if (paired?.Count == 0)
                    return (new List<BluetoothDeviceModel>(), BluetoothError.NoPairedWand);
            }

            // Wands are picked by device name only. On a provider error, the list is still
            // filtered and returned together with that error.
            var wands = paired?.Where(device => WandDeviceHelper.IsWandByName(device.Name)).ToList();

            return (wands, error);
        }

        public async Task<BluetoothError> ConnectAsync(string address)
        {
            _currentWandAddress = address;
            return await _bluetoothProvider.Connect(address);
        }

        public async Task DisconnectAsync()
        {
            _disconnectedWandAddress = _currentWandAddress;
            await _bluetoothProvider.Disconnect();
        }

        public async Task<(string, BluetoothError)> ReadDataAsync()
        {
            var (data, error) = await _bluetoothProvider.ReadData();

            //if wand was disconnected and then we try to read it, we want to ignore the result
            if (error == BluetoothError.FailedToConnect && _disconnectedWandAddress == _currentWandAddress)
            {
                // Clearing the marker hides only the first failed read after DisconnectAsync.
                // Before any connect, both addresses are null and compare equal, so a failure then
                // is hidden too.
                _disconnectedWandAddress = null;
                return (null, BluetoothError.None);
            }
            else
            {
                if (!string.IsNullOrEmpty(data))
                {
                    if (!data.EndsWith("\r\n"))
                    {
                        //part of a big message
                        _tempReceivedData += data;
                        // A fragment yields null data, so callers see nothing until the last
                        // chunk. For example, reads "1.2," then "3\r\n" return null, then
                        // "1.2,3\r\n".
                        data = null;
                    }
                    else
                    {
                        //full result
                        data = data.Insert(0, _tempReceivedData);
                        _tempReceivedData = string.Empty;
                    }
                }
                // Null or empty data passes through unchanged and leaves any buffered fragment in
                // place.
                return (data, error);
            }
        }

        public async Task GoToSettingsAsync()
        {
            await Task.Run(() => _bluetoothProvider.GoToSettings());
        }

        public async Task<BluetoothError> BeepAsync(int beepLength = 400, int gap = 400, int repeats = 1, bool withVibration = true)
        {
            // With the defaults the command is "beep 400 400 1 \r\n". Vibration reuses the same
            // timings and is sent only after the beep command succeeded.
            var command = $"beep {beepLength} {gap} {repeats} \r\n";
            var result = await SendCommandAsync(command);

            if (result == BluetoothError.None && withVibration)
            {
                result = await VibrateAsync(beepLength, gap, repeats);
            }

            return result;
        }

        public async Task<BluetoothError> DisplayText(string text)
        {
            // The text is wrapped in double quotes exactly as given.
            var command = $"disp \"{text}\" IN M\r\n";
            return await SendCommandAsync(command);
        }

        public async Task<BluetoothError> VibrateAsync(int vibrationLength = 400, int gap = 400, int repeats = 1)
        {
            var command = $"vib {vibrationLength} {gap} {repeats} \r\n";
            return await SendCommandAsync(command);
        }

        public async Task<BluetoothError> ChangeReadModeAsync(int readMode)
        {
            var command = $"read_mode {readMode}\r\n";
            return await SendCommandAsync(command);
        }

        public async Task<Version> GetVersion()
        {
            Version version = null;

            if (await SendCommandAsync("v\r\n") == BluetoothError.None)
            {
                var result = await ReadDataAsync();

                // Trailing CR and LF are trimmed only for comparison; the untrimmed text is what
                // gets parsed below.
                var resultLinesTrimmed = result.Item1?.TrimEnd('\n', '\r');

                // if this is the command. wait for results.
                while (result.Item2 == BluetoothError.None && (string.IsNullOrEmpty(resultLinesTrimmed) || resultLinesTrimmed.Equals("v\r\n".TrimEnd('\n', '\r'))))
                {
                    // Empty reads (including fragments buffered by ReadDataAsync) and the echoed
                    // "v" command are skipped, polling every 10 ms. The loop ends only on a real
                    // reply or a read error.
                    await Task.Delay(10);
                    result = await ReadDataAsync();
                    resultLinesTrimmed = result.Item1?.TrimEnd('\n', '\r');
                }

                if (result.Item2 == BluetoothError.None)
                {
                    // The reply is split into lines, and each line at commas. The first line whose
                    // first field parses as a Version wins, e.g. "1.4.2,abc" gives 1.4.2. If no
                    // line parses, version ends null.
                    var lines = result.Item1.Split('\n');
                    foreach (var l in lines)
                    {
                        var line = l.Split(',');
                        if (line != null && line.Length > 0)
                        {
                            if (Version.TryParse(line[0], out version))
                            {
                                break;
                            }
                        }
                    }
                }
            }

            return version;
        }

        public void DisableWand()
        {
            IsWandAvailable = false;
        }

        private async Task<bool> CheckWandAvailable()
        {
            // A cached true setting short-circuits the Bluetooth check. This method only ever
            // writes true, so the setting is not re-evaluated here.
            var useWandInAppSettings = await CacheHelper.GetObject<bool>("UseWand", null, CacheType.UserAccount);

            if (useWandInAppSettings)
                return true;
                    
            var (paired, error) = await GetPairedListAsync();
            var wandIsPaired = error == BluetoothError.None && paired.Any();

            // A found wand is remembered, so later checks skip the paired-device scan.
            if (wandIsPaired)
                await CacheHelper.InsertObject("UseWand", true, CacheType.UserAccount);

            return wandIsPaired;
        }

        private async Task<BluetoothError> SendCommandAsync(string command)
        {
            return await _bluetoothProvider.SendCommand(command);
        }
    }
}
