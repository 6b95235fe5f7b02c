// Plain stand-in of the Android host (Mono.Android / support libraries) for running Seldetro off the phone:
// the part of the Android system that starts activities, keeps their back stack and runs the UI queue.
// Not a Mono.Android type: the host program and the MvvmCross platform stand-in drive the app through it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.Content;
using Android.Content.PM;
using Android.Widget;

namespace Android.App
{
    public static class ActivityHost
    {
        private static readonly List<Activity> _activities = new List<Activity>();
        private static readonly Queue<Action> _pending = new Queue<Action>();

        /// <summary>Started activities, bottom first; the last one is on screen.</summary>
        public static IReadOnlyList<Activity> Activities => _activities;

        public static Activity Current => _activities.LastOrDefault();

        /// <summary>Dialogs showing now, in the order they were shown.</summary>
        public static List<Dialog> ShownDialogs { get; } = new List<Dialog>();

        public static Toast LastToast { get; internal set; }

        /// <summary>
        /// The UI thread's context. When set, work from other threads (RunOnUiThread) and posted work (View.Post)
        /// goes through it; when not set, RunOnUiThread runs at once and posted work waits for RunPending.
        /// </summary>
        public static SynchronizationContext UiContext { get; set; }

        /// <summary>Starts the activity marked [Activity(MainLauncher = true)] in the given assembly.</summary>
        public static Activity StartMainLauncher(Assembly assembly)
        {
            var type = assembly.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            StartActivity(new Intent(Application.Context, type));
            return Current;
        }

        public static void StartActivity(Intent intent) => RunOnUiThread(() => Launch(intent));

        /// <summary>
        /// The back key: as an input event it comes after the work already posted to the UI thread (a dialog dismissed
        /// from another thread), then cancels the top dialog when one shows, else goes to the current activity.
        /// </summary>
        public static void Back()
        {
            Post(() =>
            {
                var dialog = ShownDialogs.LastOrDefault();
                if (dialog != null)
                {
                    dialog.Cancel();
                }
                else
                {
                    Current?.OnBackPressed();
                }
            });
        }

        public static void RunOnUiThread(Action action)
        {
            if (UiContext == null || SynchronizationContext.Current == UiContext)
            {
                action();
                RunPending();
            }
            else
            {
                UiContext.Post(_ => action(), null);
            }
        }

        public static void Post(Action action)
        {
            if (UiContext != null)
            {
                UiContext.Post(_ => action(), null);
                return;
            }

            lock (_pending)
            {
                _pending.Enqueue(action);
            }
        }

        /// <summary>Forgets the activities, dialogs, toast, posted work and UI context, as a new process would (for tests).</summary>
        public static void Reset()
        {
            _activities.Clear();
            ShownDialogs.Clear();
            LastToast = null;
            UiContext = null;
            lock (_pending)
            {
                _pending.Clear();
            }
        }

        /// <summary>Runs the work posted while no UiContext is set.</summary>
        public static void RunPending()
        {
            while (true)
            {
                Action next;
                lock (_pending)
                {
                    if (_pending.Count == 0)
                    {
                        return;
                    }

                    next = _pending.Dequeue();
                }

                next();
            }
        }

        internal static void Finish(Activity activity)
        {
            if (activity.IsFinishing || activity.IsDestroyed)
            {
                return;
            }

            activity.IsFinishing = true;
            if (activity.State == Activity.Initializing)
            {
                // Finish() inside OnCreate: Launch completes it once OnCreate returns.
                return;
            }

            var wasCurrent = activity == Current;
            if (wasCurrent && activity.State == Activity.Resumed)
            {
                activity.PerformPause();
            }

            _activities.Remove(activity);
            if (wasCurrent && Current != null)
            {
                if (Current.State < Activity.Started)
                {
                    Current.PerformStart();
                }

                Current.PerformResume();
            }

            if (activity.State >= Activity.Started)
            {
                activity.PerformStop();
            }

            activity.PerformDestroy();
            foreach (var dialog in ShownDialogs.Where(d => d.OwnerActivity == activity).ToList())
            {
                dialog.Dismiss();
            }
        }

        /// <summary>Finishes the activities below the given one, then the activity itself.</summary>
        internal static void FinishAffinity(Activity activity)
        {
            var index = _activities.IndexOf(activity);
            foreach (var below in _activities.Take(Math.Max(index, 0)).Reverse().ToList())
            {
                Finish(below);
            }

            Finish(activity);
        }

        private static void Launch(Intent intent)
        {
            var type = intent.Component?.Type ?? throw new ArgumentException("The intent names no activity class");
            var attribute = type.GetCustomAttribute<ActivityAttribute>();
            var previous = Current;
            if ((intent.Flags & ActivityFlags.ClearTask) != 0)
            {
                foreach (var other in _activities.ToList())
                {
                    Finish(other);
                }

                previous = null;
            }

            var existing = (attribute?.LaunchMode == LaunchMode.SingleTop || (intent.Flags & ActivityFlags.SingleTop) != 0) && previous?.GetType() == type ? previous
                : attribute?.LaunchMode == LaunchMode.SingleInstance || attribute?.LaunchMode == LaunchMode.SingleTask
                    || (intent.Flags & ActivityFlags.ClearTop) != 0
                    ? _activities.LastOrDefault(a => a.GetType() == type)
                    : null;
            if (existing != null)
            {
                foreach (var above in _activities.Skip(_activities.IndexOf(existing) + 1).Reverse().ToList())
                {
                    Finish(above);
                }

                if (existing.State == Activity.Resumed)
                {
                    existing.PerformPause();
                }

                existing.PerformNewIntent(intent);
                if (existing.State < Activity.Started)
                {
                    existing.PerformStart();
                }

                existing.PerformResume();
                return;
            }

            if (previous?.State == Activity.Resumed)
            {
                previous.PerformPause();
            }

            var activity = (Activity)Activator.CreateInstance(type);
            activity.Intent = intent;
            _activities.Add(activity);
            activity.PerformCreate();
            if (activity.IsFinishing)
            {
                _activities.Remove(activity);
                activity.PerformDestroy();
                if (previous?.State == Activity.Started)
                {
                    previous.PerformResume();
                }

                return;
            }

            activity.PerformStart();
            activity.PerformPostCreate();
            activity.PerformResume();
            if (previous != null && !previous.IsFinishing)
            {
                if (previous.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
                {
                    Finish(previous);
                }
                else
                {
                    previous.PerformStop();
                }
            }
        }
    }
}
