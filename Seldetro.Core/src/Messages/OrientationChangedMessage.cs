/*
 * Messenger message carrying a CoreOrientation. The constructor leaves Orientation at its default,
 * so senders set it afterwards.
 */
using Seldetro.Core.Enums;
using MvvmCross.Plugin.Messenger;

namespace Seldetro.Core.Messages
{
    public class OrientationChangedMessage : MvxMessage
    {
        public CoreOrientation Orientation { get; set; }

        public OrientationChangedMessage(object sender) : base(sender)
        {
        }
    }
}
