using System.Collections.Generic;
using System.Threading.Tasks;
using Seldetro.Core.Enums;
using Seldetro.Core.IProviders;
using Seldetro.Core.Models.Wand;

namespace Seldetro.Droid.Provaiders
{
    /// <summary>
    /// Stands in for the Bluetooth link to the wand: no device is paired, so nothing connects.
    /// </summary>
    public class BluetoothProvider : IBluetoothProvider
    {
        public Task<(List<BluetoothDeviceModel> BluetoothList, BluetoothError BluetoothErrorResult)> GetPairedList()
        {
            return Task.FromResult((new List<BluetoothDeviceModel>(), BluetoothError.NoPairedWand));
        }

        public Task<BluetoothError> Connect(string address)
        {
            return Task.FromResult(BluetoothError.FailedToConnect);
        }

        public Task Disconnect()
        {
            return Task.CompletedTask;
        }

        public Task<BluetoothError> SendCommand(string command)
        {
            return Task.FromResult(BluetoothError.FailedToConnect);
        }

        public Task<(string Data, BluetoothError BluetoothErrorResult)> ReadData()
        {
            return Task.FromResult(((string)null, BluetoothError.FailedToConnect));
        }

        public Task GoToSettings()
        {
            return Task.CompletedTask;
        }
    }
}
