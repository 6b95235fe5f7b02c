/*
 * Messenger message with a read-only ToRefresh flag. The flag is fixed at construction and is true
 * unless the sender passes false.
 */
using MvvmCross.Plugin.Messenger;

namespace Seldetro.Core.Messages
{
    public class RefreshMessage : MvxMessage
    {
        public bool ToRefresh { get; }

        public RefreshMessage(object sender, bool toRefresh = true) : base(sender)
        {
            ToRefresh = toRefresh;
        }
    }
}
