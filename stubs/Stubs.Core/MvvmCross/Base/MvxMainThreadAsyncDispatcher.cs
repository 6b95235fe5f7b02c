// Replacement of MvvmCross (main-thread dispatcher), written from Seldetro's callers.
using System;
using System.Threading.Tasks;

namespace MvvmCross.Base
{
    /// <summary>
    /// There is one thread for the UI here, so the action runs inline on the caller's thread.
    /// </summary>
    public class MvxMainThreadAsyncDispatcher : IMvxMainThreadAsyncDispatcher
    {
        public Task ExecuteOnMainThreadAsync(Action action, bool maskExceptions = true)
        {
            try
            {
                action();
            }
            catch (Exception) when (maskExceptions)
            {
            }

            return Task.CompletedTask;
        }
    }
}
