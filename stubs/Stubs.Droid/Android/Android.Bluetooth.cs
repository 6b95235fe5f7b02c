// Plain stand-in of the Android host (Mono.Android) for running Seldetro off the phone: Android.Bluetooth with one
// paired device, the wand (PairedWand), and the serial (RFCOMM) socket to it, whose output stream carries the wand's
// text commands and whose input stream its answers and the tags the user scans.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Java.Util;

namespace Android.Bluetooth
{
    public sealed class BluetoothAdapter : Java.Lang.Object
    {
        public static BluetoothAdapter DefaultAdapter { get; } = new BluetoothAdapter();

        public bool IsEnabled => true;

        public ICollection<BluetoothDevice> BondedDevices => new List<BluetoothDevice> { PairedWand.Device };
    }

    public sealed class BluetoothDevice : Java.Lang.Object
    {
        internal BluetoothDevice()
        {
        }

        public string Name => PairedWand.Name;

        public string Address => PairedWand.Address;

        public BluetoothSocket CreateRfcommSocketToServiceRecord(UUID uuid) => new BluetoothSocket();
    }

    public sealed class BluetoothSocket : Java.Lang.Object
    {
        private readonly Incoming _incoming = new Incoming();
        private readonly StringBuilder _command = new StringBuilder();

        internal BluetoothSocket()
        {
            OutputStream = new Outgoing(this);
        }

        public bool IsConnected { get; private set; }

        public Stream InputStream => _incoming;

        public Stream OutputStream { get; }

        public Task ConnectAsync()
        {
            IsConnected = true;
            PairedWand.Connected(this);
            return Task.CompletedTask;
        }

        public void Close()
        {
            IsConnected = false;
            _incoming.Close();
        }

        /// <summary>A line the wand sends, CRLF-ended.</summary>
        internal void Answer(string line) => _incoming.Add(Encoding.ASCII.GetBytes(line + "\r\n"));

        /// <summary>The bytes the phone writes: each CRLF-ended line is a command to the wand.</summary>
        private void Received(string text)
        {
            if (!IsConnected)
            {
                throw new IOException("Broken pipe");
            }

            _command.Append(text);
            int end;
            while ((end = _command.ToString().IndexOf("\r\n", StringComparison.Ordinal)) >= 0)
            {
                var line = _command.ToString(0, end);
                _command.Remove(0, end + 2);
                PairedWand.Command(this, line.Trim());
            }
        }

        /// <summary>The wand's bytes as they come; a read waits for them, and fails once the socket is closed.</summary>
        private sealed class Incoming : Stream
        {
            private readonly Queue<byte[]> _chunks = new Queue<byte[]>();
            private TaskCompletionSource<bool> _arrived;
            private bool _closed;

            public override bool CanRead => true;

            public override bool CanSeek => false;

            public override bool CanWrite => false;

            public override long Length => throw new NotSupportedException();

            public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

            public void Add(byte[] chunk)
            {
                TaskCompletionSource<bool> waiting;
                lock (_chunks)
                {
                    _chunks.Enqueue(chunk);
                    waiting = _arrived;
                    _arrived = null;
                }

                waiting?.TrySetResult(true);
            }

            public override void Close()
            {
                TaskCompletionSource<bool> waiting;
                lock (_chunks)
                {
                    _closed = true;
                    waiting = _arrived;
                    _arrived = null;
                }

                waiting?.TrySetException(new IOException("Socket closed"));
            }

            public override async Task<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
            {
                while (true)
                {
                    Task wait;
                    lock (_chunks)
                    {
                        if (_closed)
                        {
                            throw new IOException("Socket closed");
                        }

                        if (_chunks.Count > 0)
                        {
                            var chunk = _chunks.Peek();
                            var length = Math.Min(count, chunk.Length);
                            Array.Copy(chunk, 0, buffer, offset, length);
                            _chunks.Dequeue();
                            if (length < chunk.Length)
                            {
                                _chunks.Enqueue(chunk.Skip(length).ToArray());
                            }

                            return length;
                        }

                        wait = (_arrived = new TaskCompletionSource<bool>()).Task;
                    }

                    await wait;
                }
            }

            public override int Read(byte[] buffer, int offset, int count) => ReadAsync(buffer, offset, count).GetAwaiter().GetResult();

            public override void Flush()
            {
            }

            public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();

            public override void SetLength(long value) => throw new NotSupportedException();

            public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();
        }

        private sealed class Outgoing : Stream
        {
            private readonly BluetoothSocket _socket;

            public Outgoing(BluetoothSocket socket)
            {
                _socket = socket;
            }

            public override bool CanRead => false;

            public override bool CanSeek => false;

            public override bool CanWrite => true;

            public override long Length => throw new NotSupportedException();

            public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

            public override void Write(byte[] buffer, int offset, int count) => _socket.Received(Encoding.ASCII.GetString(buffer, offset, count));

            public override Task WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
            {
                Write(buffer, offset, count);
                return Task.CompletedTask;
            }

            public override void Flush()
            {
            }

            public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();

            public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();

            public override void SetLength(long value) => throw new NotSupportedException();
        }
    }

    /// <summary>
    /// The wand paired with the phone, an Allflex RS420 tag reader. It answers the version command ("v") with its
    /// firmware and name, keeps the read mode, its display text and the beeps it sounded, and reports each tag the
    /// user scans as OK(TAG) when the read mode reads that kind of tag (mode 3 EID tags, of 15 digits; mode 2 flex
    /// tags; mode 1 both); otherwise the read times out.
    /// </summary>
    public static class PairedWand
    {
        public const string DefaultName = "RS420 0001234";
        public const string DefaultFirmware = "2.41.0";

        private static BluetoothSocket _socket;

        public static string Name { get; set; } = DefaultName;

        public static string Firmware { get; set; } = DefaultFirmware;

        public static string Address => "00:07:80:4A:51:2C";

        public static bool IsConnected => _socket?.IsConnected == true;

        public static int ReadMode { get; private set; }

        public static string Display { get; private set; }

        /// <summary>The beeps sounded since the wand was switched on.</summary>
        public static int Beeps { get; private set; }

        internal static BluetoothDevice Device { get; } = new BluetoothDevice();

        /// <summary>The wand as it comes from the box, switched on and paired, with no connection.</summary>
        public static void Reset()
        {
            _socket = null;
            Name = DefaultName;
            Firmware = DefaultFirmware;
            ReadMode = 0;
            Display = null;
            Beeps = 0;
        }

        /// <summary>The user scans a tag with the wand; false when no phone is connected to hear it.</summary>
        public static bool Scan(string tag)
        {
            var socket = _socket;
            if (socket?.IsConnected != true)
            {
                return false;
            }

            var isEid = tag.Length == 15 && tag.All(char.IsDigit);
            var reads = ReadMode == 3 ? isEid : ReadMode != 2 || !isEid;
            socket.Answer(reads ? $"OK({tag})" : "ERR(TAG_TIME_OUT)");
            return true;
        }

        /// <summary>What the host shows of the wand.</summary>
        public static string Status =>
            $"wand {Name}: {(IsConnected ? "connected" : "not connected")}, read mode {ReadMode}, display \"{Display}\", {Beeps} beeps";

        /// <summary>The wand talks to the phone that connected last.</summary>
        internal static void Connected(BluetoothSocket socket) => _socket = socket;

        internal static void Command(BluetoothSocket socket, string line)
        {
            var words = line.Split(' ');
            switch (words[0])
            {
                case "v":
                    socket.Answer($"{Firmware},{Name}");
                    break;
                case "read_mode" when words.Length > 1 && int.TryParse(words[1], out var mode):
                    ReadMode = mode;
                    break;
                case "beep" when words.Length > 3 && int.TryParse(words[3], out var repeats):
                    Beeps += repeats;
                    break;
                case "disp":
                    var start = line.IndexOf('"');
                    var end = line.LastIndexOf('"');
                    Display = end > start ? line.Substring(start + 1, end - start - 1) : string.Empty;
                    break;
            }
        }
    }
}
