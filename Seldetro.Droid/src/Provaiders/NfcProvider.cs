using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Nfc;
using Android.Nfc.Tech;
using MvvmCross;
using MvvmCross.Platforms.Android;
using Seldetro.Core.IProviders;
using Seldetro.Droid.Views;

namespace Seldetro.Droid.Provaiders
{
    /// <summary>
    /// Reads the text of the tag the user touches, over the phone's NFC reader. While a scan runs, MainView
    /// takes the tags through the adapter's foreground dispatch: each arrives as a new intent with the tag
    /// extra, which MainView hands on through TagRead.
    /// </summary>
    public class NfcProvider : INfcProvider
    {
        private TaskCompletionSource<string> _scan;

        public int NfcTimeOut { get; set; }

        public Action<string> OnTagRead { get; set; }

        public Action<bool> DidStartScan { get; set; }

        public Action<Func<Task>> AskPermission { get; set; }

        private static NfcAdapter Adapter => NfcAdapter.GetDefaultAdapter(Application.Context);

        /// <summary>
        /// Runs until a tag is read (then OnTagRead gets its text) or the scan is cancelled (then it throws
        /// OperationCanceledException). Tags reach MainView only, so elsewhere nothing is scanned.
        /// </summary>
        public async Task ScanNfcTag()
        {
            if (!(Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity is MainView mainView))
                return;

            CancelScan();
            var scan = _scan = new TaskCompletionSource<string>();
            mainView.TagRead += OnNewIntent;
            var intent = new Intent(mainView, typeof(MainView)).AddFlags(ActivityFlags.SingleTop);
            Adapter.EnableForegroundDispatch(mainView, PendingIntent.GetActivity(mainView, 0, intent, 0), null, null);
            DidStartScan?.Invoke(true);
            try
            {
                var text = await scan.Task;
                OnTagRead?.Invoke(text);
            }
            finally
            {
                mainView.TagRead -= OnNewIntent;
                if (_scan == scan)
                {
                    _scan = null;
                    Adapter.DisableForegroundDispatch(mainView);
                }

                DidStartScan?.Invoke(false);
            }
        }

        public void CancelScan(CancellationToken token = default(CancellationToken))
        {
            _scan?.TrySetCanceled();
        }

        public bool DeviceHasNfc()
        {
            return Adapter != null;
        }

        public void Dispose()
        {
            CancelScan();
        }

        /// <summary>
        /// Takes the first record of the tag's NDEF message as an NFC Forum text record: a status byte (bit 7
        /// set for UTF-16, the low six bits the language code's length), the language code, then the text.
        /// Intents without a tag (a push notification) are left alone.
        /// </summary>
        private void OnNewIntent(Intent intent)
        {
            if (!(intent.GetParcelableExtra(NfcAdapter.ExtraTag) is Tag tag))
                return;

            var payload = Ndef.Get(tag)?.CachedNdefMessage?.GetRecords().FirstOrDefault()?.GetPayload();
            if (payload == null)
                return;

            var start = 1 + (payload[0] & 0x3F);
            var encoding = (payload[0] & 0x80) == 0 ? Encoding.UTF8 : Encoding.BigEndianUnicode;
            _scan?.TrySetResult(encoding.GetString(payload, start, payload.Length - start));
        }
    }
}
