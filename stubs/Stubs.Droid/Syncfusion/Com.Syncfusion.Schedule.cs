// Plain stand-in of Syncfusion Xamarin.Android SfSchedule (Com.Syncfusion.Schedule) for running Seldetro off the phone:
// Droid only imports the namespace, so it holds nothing usable.
namespace Com.Syncfusion.Schedule
{
    internal static class NamespaceAnchor
    {
    }
}
