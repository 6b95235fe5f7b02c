/*
 * Talks to a Bluetooth wand: listing paired devices, connecting, reading data, beeping, showing
 * text and changing read mode. Most calls return a BluetoothError, either alone or in a tuple with
 * the data.
 */
namespace Seldetro.Core.Interfaces
{
    using Seldetro.Core.Models.Wand;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Seldetro.Core.Enums;

    public interface IWandService
    {
        Task<(List<BluetoothDeviceModel> Paired, BluetoothError Error)> GetPairedListAsync();

        Task<BluetoothError> ConnectAsync(string address);

        Task DisconnectAsync();

        Task<(string Data, BluetoothError Error)> ReadDataAsync();

        Task GoToSettingsAsync();

        /// <summary>
        /// With the defaults, it gives one beep of length 400 with a 400 gap and vibration.
        /// </summary>
        Task<BluetoothError> BeepAsync(int beepLength = 400, int gap = 400, int repeats = 1, bool withVibration = true);

        Task<BluetoothError> DisplayText(string text);

        Task<BluetoothError> ChangeReadModeAsync(int readMode);

        void Initialize();

        Task<Version> GetVersion();

        bool IsWandAvailable { get; }

        void DisableWand();
    }
}
