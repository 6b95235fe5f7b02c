/*
 * Hosts an Android WebView inside the main view model's middle side panel. OnCreateView inflates
 * the layout and enables JavaScript. It also switches on overview mode and wide viewport, so pages
 * are laid out at their own width and zoomed out to fit the screen. It binds the fragment Title to
 * the view model's Title. The options menu is enabled only so that it can be cleared.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.General;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.General
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.middleSidePanelContainer, true)]
    [Register("WebPageView")]
    public class WebPageView : BaseFragmentView<WebPageViewModel>
    {
        private View _rootView;

        public override View OnCreateView(LayoutInflater inflater,
            ViewGroup container,
            Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            _rootView = this.BindingInflate(Resource.Layout.view_web_page, null);

            ParentActivity.HideActionBarWithoutLock(false);

            var myWebView = _rootView.FindViewById<Android.Webkit.WebView>(Resource.Id.mywebview);

            // Settings are only applied when both the web view and its settings exist in the
            // inflated layout.
            if (myWebView?.Settings != null)
            {
                myWebView.Settings.JavaScriptEnabled = true;
                myWebView.Settings.LoadWithOverviewMode = true;
                myWebView.Settings.UseWideViewPort = true;
            }

            // Needed so OnCreateOptionsMenu runs and can clear the menu.
            HasOptionsMenu = true;
            BindViewModel();
            return _rootView;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            // Removes every item already in the menu, so this screen shows no options menu
            // entries.
            menu.Clear();
        }

        private void BindViewModel()
        {
            // A one-way binding keeps the fragment's Title in step with WebPageViewModel.Title.
            var set = this.CreateBindingSet<WebPageView, WebPageViewModel>();
            set.Bind(this)
                .For(v => v.Title)
                .To(vm => vm.Title);
            set.Apply();
        }
    }
}
