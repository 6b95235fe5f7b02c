/*
 * Messenger message carrying a sire model. The constructor leaves NewSire null until the sender
 * assigns it.
 */
using Seldetro.Core.Models.Events.MetaData;
using MvvmCross.Plugin.Messenger;

namespace Seldetro.Core.Messages
{
    public class AddNewSireMessage : MvxMessage
    {
        public SireModel NewSire { get; set; }

        public AddNewSireMessage(object sender) : base(sender)
        {
        }
    }
}
