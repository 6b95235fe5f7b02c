using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Android.Bluetooth;
using Java.Util;
using Seldetro.Core.Enums;
using Seldetro.Core.IProviders;
using Seldetro.Core.Models.Wand;

namespace Seldetro.Droid.Provaiders
{
    /// <summary>
    /// The Bluetooth link to the wand: the adapter's paired devices, and a serial (RFCOMM) socket to the chosen one,
    /// whose output stream takes the wand's text commands and whose input stream brings its answers and reads.
    /// </summary>
    public class BluetoothProvider : IBluetoothProvider
    {
        /// <summary>
        /// The serial port profile, the service the wand offers.
        /// </summary>
        private static readonly UUID SerialPortProfile = UUID.FromString("00001101-0000-1000-8000-00805F9B34FB");

        private BluetoothSocket _socket;

        public Task<(List<BluetoothDeviceModel> BluetoothList, BluetoothError BluetoothErrorResult)> GetPairedList()
        {
            var adapter = BluetoothAdapter.DefaultAdapter;
            if (adapter == null || !adapter.IsEnabled)
            {
                return Task.FromResult((new List<BluetoothDeviceModel>(), BluetoothError.BluetoothIsOff));
            }

            var paired = adapter.BondedDevices.Select(device => new BluetoothDeviceModel { Name = device.Name, Address = device.Address }).ToList();
            return Task.FromResult((paired, BluetoothError.None));
        }

        public async Task<BluetoothError> Connect(string address)
        {
            await Disconnect();
            var device = BluetoothAdapter.DefaultAdapter?.BondedDevices.FirstOrDefault(d => d.Address == address);
            if (device == null)
            {
                return BluetoothError.FailedToConnect;
            }

            try
            {
                _socket = device.CreateRfcommSocketToServiceRecord(SerialPortProfile);
                await _socket.ConnectAsync();
                return BluetoothError.None;
            }
            catch (Exception)
            {
                _socket = null;
                return BluetoothError.FailedToConnect;
            }
        }

        /// <summary>
        /// A read waiting on the closed socket fails, which WandService expects after a disconnect.
        /// </summary>
        public Task Disconnect()
        {
            var socket = _socket;
            _socket = null;
            socket?.Close();
            return Task.CompletedTask;
        }

        public async Task<BluetoothError> SendCommand(string command)
        {
            var socket = _socket;
            if (socket == null || !socket.IsConnected)
            {
                return BluetoothError.FailedToConnect;
            }

            try
            {
                var bytes = Encoding.ASCII.GetBytes(command);
                await socket.OutputStream.WriteAsync(bytes, 0, bytes.Length);
                return BluetoothError.None;
            }
            catch (Exception)
            {
                return BluetoothError.FailedToConnect;
            }
        }

        /// <summary>
        /// Waits for the wand's next bytes; a chunk may hold part of a line, or several.
        /// </summary>
        public async Task<(string Data, BluetoothError BluetoothErrorResult)> ReadData()
        {
            var socket = _socket;
            if (socket == null)
            {
                return (null, BluetoothError.FailedToConnect);
            }

            try
            {
                var buffer = new byte[1024];
                var count = await socket.InputStream.ReadAsync(buffer, 0, buffer.Length);
                return count > 0 ? (Encoding.ASCII.GetString(buffer, 0, count), BluetoothError.None) : (null, BluetoothError.FailedToConnect);
            }
            catch (Exception)
            {
                return (null, BluetoothError.FailedToConnect);
            }
        }

        /// <summary>
        /// Nothing in the app opens the phone's Bluetooth settings.
        /// </summary>
        public Task GoToSettings()
        {
            return Task.CompletedTask;
        }
    }
}
