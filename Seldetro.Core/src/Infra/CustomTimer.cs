/*
 * Runs a callback repeatedly on a thread-pool task, first after an initial delay and then once per
 * period, either until cancelled or until a total runtime is used up. The timer is itself a
 * CancellationTokenSource, so cancelling or disposing it ends the loop. A separate source cuts the
 * current wait short.
 */
using System;
using System.Threading.Tasks;

namespace Seldetro.Core.Infra
{
    class CustomTimer : CustomTimer<object>
    {
    }
    class CustomTimer<T> : System.Threading.CancellationTokenSource, IDisposable
    {
        System.Threading.CancellationTokenSource _delayCancellation;

        public Task StartAsync(Action<T> callback, T state, int period, int dueTime = 0, int runtime = -1, Action<T> completedCallback = null)
        {
            return Task.Run((async () =>
            {
                // These checks run inside the task, so invalid arguments fault the returned task
                // instead of throwing from StartAsync.
                if (dueTime < 0) throw new ArgumentException("dueTime cannot be negative.");
                if (period < 0) throw new ArgumentException("period cannot be negative.");
                if (callback == null) throw new ArgumentException("callback cannot be null.");

                var infinite = runtime <= 0;
                await DelayTask(dueTime);
                // Runtime shrinks by the period on each pass; e.g. runtime 1000 with period 300
                // runs the callback 4 times (1000, 700, 400, 100). With period 0, a positive
                // runtime never shrinks.
                while ((runtime > 0 || infinite) && !IsCancellationRequested)
                {
                    callback(state);
                    runtime -= period;
                    await DelayTask(period);
                }
                completedCallback?.Invoke(state);
                Dispose();
            }));
        }
        async Task DelayTask(int millisecondsDelay)
        {
            // A fresh source is made for each wait, so Dispose can cancel the wait that is
            // currently running.
            _delayCancellation = new System.Threading.CancellationTokenSource();
            await Task.Delay(millisecondsDelay, _delayCancellation.Token).ContinueWith((s, state) => false,
                TaskContinuationOptions.OnlyOnCanceled);
        }
        /// <summary>
        /// This hides the base Dispose, so a call made through a CancellationTokenSource reference
        /// does not reach it. It cancels the loop and the current delay but does not call
        /// base.Dispose.
        /// </summary>
        new public void Dispose()
        {
            base.Cancel();
            _delayCancellation?.Cancel();
        }
    }
}
