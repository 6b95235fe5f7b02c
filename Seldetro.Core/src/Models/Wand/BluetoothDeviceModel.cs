namespace Seldetro.Core.Models.Wand
{
    /// <summary>
    /// A paired Bluetooth device; the wand type is told by its Name.
    /// </summary>
    public class BluetoothDeviceModel
    {
        public string Address { get; set; }

        public string Name { get; set; }
    }
}
