/*
 * Bridges tasks and cancellation tokens. One helper awaits a task without the caller awaiting it
 * and routes failures to a callback. The other turns a token into a task that is cancelled when
 * the token is.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Seldetro.Core.Infra.ExtensionMethods
{
    public static class TaskExtensions
    {
        /// <summary>
        /// When onException is null, the filter does not match, so the exception escapes this async
        /// void method on the captured context or the thread pool.
        /// </summary>
        public static async void SafeFireAndForget(this Task task,
            bool continueOnCapturedContext = true,
            System.Action<System.Exception> onException = null)
        {
            try
            {
                await task.ConfigureAwait(continueOnCapturedContext);
            }
            catch (System.Exception ex) when (onException != null)
            {
                onException(ex);
            }
        }

        public static Task AsTask(this CancellationToken cancellationToken)
        {
            var tcs = new TaskCompletionSource<object>();

            // If the token is never cancelled, the task never completes. A token that is already
            // cancelled runs the callback at once.
            cancellationToken.Register(() =>
            {
                tcs.TrySetCanceled();
            }, useSynchronizationContext: false);

            return tcs.Task;
        }
    }
}
