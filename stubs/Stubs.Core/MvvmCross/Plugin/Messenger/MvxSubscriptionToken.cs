// Replacement of MvvmCross Messenger plugin (subscription token), written from Seldetro's callers.
using System;

namespace MvvmCross.Plugin.Messenger
{
    /// <summary>
    /// Disposing the token ends its subscription.
    /// </summary>
    public sealed class MvxSubscriptionToken : IDisposable
    {
        private readonly Action _unsubscribe;

        public MvxSubscriptionToken(Guid id, Action unsubscribe)
        {
            Id = id;
            _unsubscribe = unsubscribe;
        }

        public Guid Id { get; }

        public void Dispose()
        {
            _unsubscribe();
        }
    }
}
