/*
 * Supplies the working-list pager with up to two fragments, built once from the main view model.
 * The LED working list comes first if its view model exists, then the standard list if its view
 * model exists. Count follows how many fragments were created, so with no LED list the standard
 * list sits at position 0.
 */
using System.Collections.Generic;
using Android.Support.V4.App;
using Seldetro.Core.ViewModels.WorkingList;

namespace Seldetro.Droid.Views.Frags.WorkingList.Controls
{
    public class WorkingListFragmentAdapter : FragmentStatePagerAdapter
    {
        private readonly List<Fragment> _views;

        public WorkingListFragmentAdapter(FragmentManager fm, MainWorkingListViewModel vm) : base(fm)
        {
            _views = new List<Fragment>();
            if (vm.LedWorkingListViewModel != null)
            {
                var ledWorkingListView = new LedWorkingListView { DataContext = vm.LedWorkingListViewModel };
                _views.Add(ledWorkingListView);
            }

            if (vm.WorkingListViewModel != null)
            {
                var workingListMainView = new WorkingListMainView { DataContext = vm.WorkingListViewModel };
                _views.Add(workingListMainView);
            }
        }

        public override int Count => _views.Count;
        public override Fragment GetItem(int position) => _views[position];
    }
}
