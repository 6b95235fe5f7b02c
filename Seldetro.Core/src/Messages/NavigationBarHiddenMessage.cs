/*
 * Messenger message carrying whether the navigation bar is hidden. The flag is exposed as a public
 * field rather than a property.
 */
using MvvmCross.Plugin.Messenger;

namespace Seldetro.Core.Messages
{
    public class NavigationBarHiddenMessage : MvxMessage
    {
        public bool NavigationBarHidden;

        public NavigationBarHiddenMessage(object sender, bool navigationBarHidden) : base(sender)
        {
            NavigationBarHidden = navigationBarHidden;
        }
    }
}
