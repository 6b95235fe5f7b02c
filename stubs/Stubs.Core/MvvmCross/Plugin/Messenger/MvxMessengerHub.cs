// Replacement of MvvmCross Messenger plugin (messenger hub), written from Seldetro's callers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace MvvmCross.Plugin.Messenger
{
    /// <summary>
    /// Holds subscribers strongly and delivers on the publishing thread, which is the UI thread here.
    /// A message goes to the subscribers of its own type.
    /// </summary>
    public class MvxMessengerHub : IMvxMessenger
    {
        private readonly Dictionary<Type, Dictionary<Guid, Action<MvxMessage>>> _subscriptions = new Dictionary<Type, Dictionary<Guid, Action<MvxMessage>>>();
        private readonly object _lock = new object();

        public MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null)
            where TMessage : MvxMessage
        {
            var id = Guid.NewGuid();
            lock (_lock)
            {
                if (!_subscriptions.TryGetValue(typeof(TMessage), out var subscribers))
                    _subscriptions[typeof(TMessage)] = subscribers = new Dictionary<Guid, Action<MvxMessage>>();

                // The reference and tag arguments are ignored, so the subscription lasts until it
                // is unsubscribed, whereas MvvmCross drops a Weak subscription once its token is
                // garbage collected.
                subscribers[id] = message => deliveryAction((TMessage)message);
            }

            return new MvxSubscriptionToken(id, () => Unsubscribe(typeof(TMessage), id));
        }

        public void Unsubscribe<TMessage>(MvxSubscriptionToken mvxSubscriptionId) where TMessage : MvxMessage
        {
            if (mvxSubscriptionId != null)
                Unsubscribe(typeof(TMessage), mvxSubscriptionId.Id);
        }

        public bool HasSubscriptionsFor<TMessage>() where TMessage : MvxMessage
        {
            lock (_lock)
            {
                return _subscriptions.TryGetValue(typeof(TMessage), out var subscribers) && subscribers.Count > 0;
            }
        }

        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
        {
            List<Action<MvxMessage>> deliveries;
            lock (_lock)
            {
                if (!_subscriptions.TryGetValue(message.GetType(), out var subscribers))
                    return;

                deliveries = subscribers.Values.ToList();
            }

            foreach (var deliver in deliveries)
                deliver(message);
        }

        private void Unsubscribe(Type messageType, Guid id)
        {
            lock (_lock)
            {
                if (_subscriptions.TryGetValue(messageType, out var subscribers))
                    subscribers.Remove(id);
            }
        }
    }
}
