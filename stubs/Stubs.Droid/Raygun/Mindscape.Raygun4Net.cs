// Plain stand-in of Mindscape.Raygun4Net (crash reporting service) for running Seldetro off the phone:
// instead of sending a crash report, it writes the exception to standard error.
using System;

namespace Mindscape.Raygun4Net
{
    public class RaygunClient
    {
        public static RaygunClient Current { get; } = new RaygunClient();

        public void SendInBackground(Exception raisedException) => Console.Error.WriteLine($"Raygun: {raisedException}");
    }
}
