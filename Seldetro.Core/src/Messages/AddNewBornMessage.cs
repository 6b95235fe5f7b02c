/*
 * MvvmCross messenger message carrying a newborn model. The constructor leaves Newborn unset, so
 * senders assign it after construction.
 */
using Seldetro.Core.Models.Events.Lactation;
using MvvmCross.Plugin.Messenger;

namespace Seldetro.Core.Messages
{
    public class AddNewBornMessage : MvxMessage
    {
        public NewbornsModel Newborn { get; set; }

        public AddNewBornMessage(object sender) : base(sender)
        {
        }
    }
}
