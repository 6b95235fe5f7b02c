/*
 * Search activity that colours the status bar, shows the search layout and puts a gradient behind
 * the window content.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Seldetro.Core.ViewModels.Search;
using Seldetro.Droid.Utiles;
using MvvmCross.Droid.Support.V7.AppCompat;

namespace Seldetro.Droid.Views
{
    [Activity]
    public class SearchScreenView : MvxAppCompatActivity<SearchViewModel>
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            AppThemeUtil.SetStatusBarColor(this, "#178B82");

            SetContentView(Resource.Layout.search_screen_view);

            // The platform content container is the root holding the inflated layout, so the
            // gradient covers the whole screen.
            var rootLayout = FindViewById(Android.Resource.Id.Content);

            AppThemeUtil.AddGradientBackGround(rootLayout);
        }
    }
}
