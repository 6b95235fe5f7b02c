/*
 * Messenger message with no payload; it carries no status value, only its sender.
 */
using MvvmCross.Plugin.Messenger;

namespace Seldetro.Core.Messages
{
    public class NetworkStatusChangedMessage : MvxMessage
    {
        public NetworkStatusChangedMessage(object sender) : base(sender)
        {
        }
    }
}
