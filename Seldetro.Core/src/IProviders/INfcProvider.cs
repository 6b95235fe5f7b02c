using System;
using System.Threading;
using System.Threading.Tasks;

namespace Seldetro.Core.IProviders
{
    /// <summary>
    /// Results are delivered through the callbacks below, not through the return value of
    /// ScanNfcTag. Set OnTagRead before starting a scan. The provider is IDisposable, so its owner
    /// must dispose it once scanning is finished.
    /// </summary>
    public interface INfcProvider : IDisposable
    {
        /// <summary>
        /// Gets or sets the time out in ms., used to timeout NFC read.
        /// </summary>
        int NfcTimeOut { get; set; }

        /// <summary>
        /// Action after Nfc tag is read, receiving the read tag as a string.
        /// </summary>
        Action<string> OnTagRead { get; set; }

        /// <summary>
        /// Determines when Scan started.
        /// </summary>
        Action<bool> DidStartScan { get; set; }

        /// <summary>
        /// Used to ask user to open the NFC settings.
        /// </summary>
        Action<Func<Task>> AskPermission { get; set; }
        
        /// <summary>
        /// Scan for NFC tags.
        /// </summary>
        Task ScanNfcTag();

        /// <summary>
        /// Cancels the current NFC Scan.
        /// </summary>
        void CancelScan(CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Returns true if device has NFC.
        /// </summary>
        /// <returns>True if device has NFC.</returns>
        bool DeviceHasNfc();
    }
}
