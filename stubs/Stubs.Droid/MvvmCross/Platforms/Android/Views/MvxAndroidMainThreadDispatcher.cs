// Replacement of MvvmCross's Android platform (main-thread dispatcher), written from Seldetro's callers.
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using MvvmCross.Base;

namespace MvvmCross.Platforms.Android.Views
{
    /// <summary>
    /// Runs the action at once on the UI thread (or when the host set no UI context), otherwise posts it to the
    /// host's UI context; the task completes when the action has run.
    /// </summary>
    public class MvxAndroidMainThreadDispatcher : IMvxMainThreadAsyncDispatcher
    {
        public Task ExecuteOnMainThreadAsync(Action action, bool maskExceptions = true)
        {
            var ui = ActivityHost.UiContext;
            if (ui == null || SynchronizationContext.Current == ui)
                return Run(action, maskExceptions);

            var completion = new TaskCompletionSource<object>();
            ui.Post(_ =>
            {
                var run = Run(action, maskExceptions);
                if (run.IsFaulted)
                    completion.SetException(run.Exception.InnerExceptions);
                else
                    completion.SetResult(null);
            }, null);
            return completion.Task;
        }

        private static Task Run(Action action, bool maskExceptions)
        {
            try
            {
                action();
                return Task.CompletedTask;
            }
            catch (Exception e)
            {
                if (!maskExceptions)
                    return Task.FromException(e);

                Console.Error.WriteLine("MvvmCross: main-thread action failed: " + e);
                return Task.CompletedTask;
            }
        }
    }
}
