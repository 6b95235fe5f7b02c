// The host's console: prints the phone's screen once the app is idle, and runs the commands typed on standard input.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Text;
using System.Threading;

namespace Seldetro.Host
{
    /// <summary>
    /// The main thread alternates between the app's queued work and typed commands; a background
    /// thread only feeds Input from standard input.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// A sentinel compared by reference, marking the end of standard input.
        /// </summary>
        private static readonly object EndOfInput = new object();
        private static readonly BlockingCollection<object> Input = new BlockingCollection<object>();

        /// <summary>
        /// Only '--data DIR' is accepted. Any other argument, or '--data' with no value, prints the
        /// usage; the exit code is 0 only for '--help' or '-h', and 2 otherwise.
        /// </summary>
        private static int Main(string[] args)
        {
            string data = null;
            for (var i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data" && i + 1 < args.Length)
                {
                    data = args[++i];
                }
                else
                {
                    Console.Error.WriteLine("Usage: Seldetro.Host [--data DIR]   (DIR keeps the app's settings; default ~/.seldetro)");
                    return args[i] == "--help" || args[i] == "-h" ? 0 : 2;
                }
            }

            // Without --data, the data goes to .seldetro under the user's profile; the path is
            // made absolute before the phone uses it.
            data = Path.GetFullPath(data ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".seldetro"));
            var phone = new Phone(data);
            Console.OutputEncoding = Encoding.UTF8;
            Console.WriteLine($"Seldetro host. App data: {data}. Type 'help' for the commands.");

            // A background thread, so one still blocked in ReadLine doesn't keep the process alive
            // after Run returns. It starts before the app, so lines typed early are already
            // queued.
            new Thread(ReadInput) { IsBackground = true }.Start();
            phone.Start();
            Run(phone);
            return 0;
        }

        /// <summary>The UI thread: runs the app's work; once no work has come for a while, prints the screen and takes the next command.</summary>
        private static void Run(Phone phone)
        {
            string lastScreen = null;
            var mustPrint = true;
            while (true)
            {
                phone.RunUntilIdle();
                var screen = phone.Screen();
                // The screen is printed the first time, after a successful command, or when the
                // idle app's screen has changed on its own.
                if (mustPrint || screen != lastScreen)
                {
                    Console.Write(screen);
                    Console.Write("> ");
                }

                lastScreen = screen;
                mustPrint = false;
                while (true)
                {
                    // Blocks until the app posts work (index 0) or a line or end of input arrives.
                    // App work breaks out, so the outer loop runs until idle and renders again.
                    var index = BlockingCollection<object>.TakeFromAny(new[] { phone.Queue, Input }, out var item);
                    if (index == 0)
                    {
                        phone.RunWork(item);
                        break;
                    }

                    if (item == EndOfInput)
                    {
                        Console.WriteLine();
                        return;
                    }

                    var line = ((string)item).Trim();
                    // Echoes piped commands, so the transcript shows each one after its prompt.
                    if (Console.IsInputRedirected)
                    {
                        Console.WriteLine(line);
                    }

                    if (line == "quit" || line == "exit")
                    {
                        return;
                    }

                    // A successful command forces a print. A failed one has already told its
                    // reason on Out, so only a new prompt follows, without a new render.
                    if (phone.Execute(line))
                    {
                        mustPrint = true;
                        break;
                    }

                    Console.Write("> ");
                }
            }
        }

        private static void ReadInput()
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Input.Add(line);
            }

            // Added after the last line, so every line read is taken before the end.
            Input.Add(EndOfInput);
        }
    }
}
