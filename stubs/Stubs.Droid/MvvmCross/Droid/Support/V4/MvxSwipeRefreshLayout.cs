// Replacement of MvvmCross's Android support platform (pull-to-refresh bound to a command), written from Seldetro's callers.
using System.Windows.Input;
using Android.Content;
using Android.Support.V4.Widget;
using Android.Util;

namespace MvvmCross.Droid.Support.V4
{
    /// <summary>
    /// Bind RefreshCommand (run when the content is pulled down) and Refreshing.
    /// </summary>
    public class MvxSwipeRefreshLayout : SwipeRefreshLayout
    {
        public MvxSwipeRefreshLayout(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Refresh += (sender, args) =>
            {
                if (RefreshCommand?.CanExecute(null) == true)
                    RefreshCommand.Execute(null);
            };
        }

        public ICommand RefreshCommand { get; set; }
    }
}
