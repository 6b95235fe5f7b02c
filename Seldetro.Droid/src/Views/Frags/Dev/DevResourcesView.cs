/*
 * Hosts the developer resources screen by inflating a bound layout, finding its pager, and giving
 * it an adapter whose pages share this fragment's ResourcesViewModel. The pager is configured
 * before the adapter is attached, and the inflated root becomes the fragment's view.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Seldetro.Core.ViewModels.Dev;
using Seldetro.Droid.CustomControls.Pager;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross;
using Seldetro.Core.ViewModels;

namespace Seldetro.Droid.Views.Frags.Dev
{
	[MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame,
					 false, MvxPopBackStack.Enabled)]
	[Register("DevResourcesView")]
	public class DevResourcesView
		: MvxFragment<ResourcesViewModel>
	{
		private View _rootView;
		private NonSwipeableViewPager _viewPager;
		private DevResourcesViewFragmentAdapter _adapter;

		public override View OnCreateView(
			LayoutInflater inflater, ViewGroup container,
			Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);

			_rootView =
				this.BindingInflate(
					 Resource.Layout.DevResourcesView,
					 null);

			//Initialize controls
			_viewPager = _rootView.FindViewById<NonSwipeableViewPager>(Resource.Id.devViewPager);
			// ChildFragmentManager is used because the pages are fragments nested inside this
			// fragment.
			_adapter = new DevResourcesViewFragmentAdapter(ChildFragmentManager, ViewModel);

			_viewPager.PagingEnabled = true;
			// With a limit of one and only two pages, the page beside the current one is kept
			// instantiated instead of being destroyed.
			_viewPager.OffscreenPageLimit = 1;
			_viewPager.Adapter = _adapter;

			return _rootView;
		}
	}
}
