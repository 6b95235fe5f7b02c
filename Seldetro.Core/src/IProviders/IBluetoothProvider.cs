/*
 * Asynchronous Bluetooth contract in which every call except Disconnect and GoToSettings returns a
 * BluetoothError code. GetPairedList and ReadData return that code paired with their data as a
 * tuple.
 */
using Seldetro.Core.Enums;
using System.Collections.Generic;
using Seldetro.Core.Models.Wand;
using System.Threading.Tasks;

namespace Seldetro.Core.IProviders
{
    public interface IBluetoothProvider
    {
        Task<(List<BluetoothDeviceModel> BluetoothList, BluetoothError BluetoothErrorResult)> GetPairedList();

        Task<BluetoothError> Connect(string address);

        Task Disconnect();

        Task<BluetoothError> SendCommand(string command);

        Task<(string Data, BluetoothError BluetoothErrorResult)> ReadData();

        Task GoToSettings();
    }
}
