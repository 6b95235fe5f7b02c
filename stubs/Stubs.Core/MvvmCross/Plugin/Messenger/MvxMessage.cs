// Replacement of MvvmCross Messenger plugin (message base), written from Seldetro's callers.
namespace MvvmCross.Plugin.Messenger
{
    public abstract class MvxMessage
    {
        protected MvxMessage(object sender)
        {
            Sender = sender;
        }

        public object Sender { get; }
    }
}
