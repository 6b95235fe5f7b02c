using Android.Content;
using Android.Util;
using MvvmCross.Droid.Support.V7.AppCompat.Widget;

namespace Seldetro.Droid.CustomControls
{
    /// <summary>
    /// Bindable spinner (ItemsSource, SelectedItem) used for the combo boxes of the forms; it is
    /// also the view the forms mark when a field has an error.
    /// </summary>
    public class CustomSpinner : MvxAppCompatSpinner
    {
        public CustomSpinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
