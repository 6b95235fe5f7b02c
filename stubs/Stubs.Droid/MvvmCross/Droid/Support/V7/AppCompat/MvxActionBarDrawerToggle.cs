// Replacement of MvvmCross's Android platform (drawer toggle), written from Seldetro's callers.
using Android.App;
using Android.Support.V4.Widget;
using Android.Support.V7.App;

namespace MvvmCross.Droid.Support.V7.AppCompat
{
    public class MvxActionBarDrawerToggle : ActionBarDrawerToggle
    {
        public MvxActionBarDrawerToggle(Activity activity, DrawerLayout drawerLayout, int openDrawerContentDescRes, int closeDrawerContentDescRes)
            : base(activity, drawerLayout, openDrawerContentDescRes, closeDrawerContentDescRes)
        {
        }
    }
}
