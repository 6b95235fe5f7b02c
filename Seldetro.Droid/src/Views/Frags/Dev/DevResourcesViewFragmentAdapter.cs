/*
 * Supplies the pager with a fixed list of page fragments, built once in the constructor, each
 * given the shared ResourcesViewModel as its DataContext.
 */
using System.Collections.Generic;
using Android.Support.V4.App;
using Seldetro.Core.ViewModels.Dev;

namespace Seldetro.Droid.Views.Frags.Dev
{
	public class DevResourcesViewFragmentAdapter
		: FragmentStatePagerAdapter
	{
		private readonly ResourcesViewModel _vm;
		private List<Fragment> _views;

		public DevResourcesViewFragmentAdapter(FragmentManager fm, ResourcesViewModel vm)
			: base(fm)
		{
			_vm = vm;

			//First tab
			DevResourcesIconsView firstTab = System.Activator.CreateInstance(typeof(DevResourcesIconsView)) as DevResourcesIconsView;
			firstTab.DataContext = vm;

			DevResourcesFontView secondTab = System.Activator.CreateInstance(typeof(DevResourcesFontView)) as DevResourcesFontView;
			secondTab.DataContext = vm;

			// List order sets page order: icons at position 0, fonts at position 1.
			_views = new List<Fragment>
			{
				firstTab,
				secondTab
			};
		}

		public override int Count
		{
			get { return _views.Count; }
		}

		/// <summary>
		/// Returns the prebuilt instance, not a new one; a position outside 0 to Count-1 makes the
		/// list indexer throw.
		/// </summary>
		public override Fragment GetItem(int position)
		{
			return _views[position];
		}
	}
}
