using System;
using System.Threading;
using System.Threading.Tasks;
using Seldetro.Core.IProviders;

namespace Seldetro.Droid.Provaiders
{
    /// <summary>
    /// Stands in for the NFC reader: the device reports no NFC, and a started scan never reads a
    /// tag until it is cancelled.
    /// </summary>
    public class NfcProvider : INfcProvider
    {
        public int NfcTimeOut { get; set; }

        public Action<string> OnTagRead { get; set; }

        public Action<bool> DidStartScan { get; set; }

        public Action<Func<Task>> AskPermission { get; set; }

        public Task ScanNfcTag()
        {
            DidStartScan?.Invoke(true);
            return Task.CompletedTask;
        }

        public void CancelScan(CancellationToken token = default(CancellationToken))
        {
            DidStartScan?.Invoke(false);
        }

        public bool DeviceHasNfc()
        {
            return false;
        }

        public void Dispose()
        {
        }
    }
}
