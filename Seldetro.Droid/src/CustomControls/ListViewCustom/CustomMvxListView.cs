/*
 * A bindable list view that passes the tapped row's integer position as the command parameter when
 * an item command fires, instead of the item object.
 */
using Android.Content;
using Android.Util;
using MvvmCross.Platforms.Android.Binding.Views;
using System.Windows.Input;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platforms.Android;

namespace Seldetro.Droid.CustomControls.ListViewCustom
{
    public class CustomMvxListView : MvxListView
    {
        public CustomMvxListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public CustomMvxListView(Context context, IAttributeSet attrs, IMvxAdapter adapter) : base(context, attrs, adapter)
        {
        }

        protected override void ExecuteCommandOnItem(ICommand command, int position)
        {
            // CanExecute is not consulted here, so the command runs for every tap.
            command.Execute(position);
        }
    }
}
