// Replacement of MvvmCross's Android platform (the activity on screen), written from Seldetro's callers.
using Android.App;

namespace MvvmCross.Platforms.Android
{
    public interface IMvxAndroidCurrentTopActivity
    {
        Activity Activity { get; }
    }

    /// <summary>
    /// The host's current activity (the one started last and not finished).
    /// </summary>
    internal sealed class MvxAndroidCurrentTopActivity : IMvxAndroidCurrentTopActivity
    {
        public Activity Activity => ActivityHost.Current;
    }
}
