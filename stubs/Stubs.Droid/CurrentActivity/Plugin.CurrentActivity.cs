// Plain stand-in of Plugin.CurrentActivity for running Seldetro off the phone: keeps the activity handed to Init.
using Android.App;
using Android.OS;

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        Activity Activity { get; set; }

        void Init(Activity activity, Bundle bundle);
    }

    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new CurrentActivityImplementation();
    }

    internal class CurrentActivityImplementation : ICurrentActivity
    {
        public Activity Activity { get; set; }

        public void Init(Activity activity, Bundle bundle) => Activity = activity;
    }
}
