// Plain stand-in of the Android host (Mono.Android) for running Seldetro off the phone: the phone's NFC reader.
// The user holds a tag to the phone (Touch, the host's `nfc TAG`); the adapter hands it, as an NDEF text record, to
// the activity that enabled the foreground dispatch, through the intent that activity gave (Android's way).
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;

namespace Android.Nfc
{
    public sealed class NfcAdapter : Java.Lang.Object
    {
        public const string ExtraTag = "android.nfc.extra.TAG";

        private static readonly NfcAdapter Default = new NfcAdapter();
        private Activity _dispatchActivity;
        private PendingIntent _dispatchIntent;

        private NfcAdapter()
        {
        }

        /// <summary>The phone has an NFC reader.</summary>
        public static NfcAdapter GetDefaultAdapter(Context context) => Default;

        public void EnableForegroundDispatch(Activity activity, PendingIntent intent, IntentFilter[] filters, string[][] techLists)
        {
            _dispatchActivity = activity;
            _dispatchIntent = intent;
        }

        public void DisableForegroundDispatch(Activity activity)
        {
            if (_dispatchActivity == activity)
            {
                _dispatchActivity = null;
                _dispatchIntent = null;
            }
        }

        /// <summary>
        /// Not Mono.Android: the user holds a tag holding this text to the phone. False when no activity in front
        /// takes tags (no foreground dispatch), as the phone then gives the tag to no app.
        /// </summary>
        public static bool Touch(string text)
        {
            var activity = Default._dispatchActivity;
            if (activity == null || activity.IsDestroyed || activity != ActivityHost.Current)
            {
                return false;
            }

            var intent = new Intent { Component = Default._dispatchIntent.Intent.Component, Flags = Default._dispatchIntent.Intent.Flags };
            intent.PutExtra(ExtraTag, new Tag(new NdefMessage(NdefRecord.CreateTextRecord("en", text))));
            ActivityHost.StartActivity(intent);
            return true;
        }
    }

    public sealed class Tag : Java.Lang.Object, IParcelable
    {
        internal Tag(NdefMessage message)
        {
            Message = message;
        }

        internal NdefMessage Message { get; }
    }

    public sealed class NdefMessage : Java.Lang.Object
    {
        private readonly NdefRecord[] _records;

        public NdefMessage(params NdefRecord[] records)
        {
            _records = records;
        }

        public NdefRecord[] GetRecords() => _records.ToArray();
    }

    public sealed class NdefRecord : Java.Lang.Object
    {
        private readonly byte[] _payload;

        private NdefRecord(byte[] payload)
        {
            _payload = payload;
        }

        /// <summary>An NFC Forum text record: a status byte (the language code's length), the code, the UTF-8 text.</summary>
        public static NdefRecord CreateTextRecord(string languageCode, string text)
        {
            var language = Encoding.ASCII.GetBytes(languageCode);
            return new NdefRecord(new[] { (byte)language.Length }.Concat(language).Concat(Encoding.UTF8.GetBytes(text)).ToArray());
        }

        public byte[] GetPayload() => (byte[])_payload.Clone();
    }
}

namespace Android.Nfc.Tech
{
    public sealed class Ndef : Java.Lang.Object
    {
        private Ndef(NdefMessage message)
        {
            CachedNdefMessage = message;
        }

        public NdefMessage CachedNdefMessage { get; }

        /// <summary>The tag's NDEF technology, or null when it holds none.</summary>
        public static Ndef Get(Tag tag) => tag?.Message == null ? null : new Ndef(tag.Message);
    }
}
