/*
 * Presents the sort-animal action screen as a fragment in the main view model's middle side panel.
 * It inflates the bound layout and subscribes to clicks on the repeats-for check box. Each click
 * scrolls the action's scroll view to the bottom. The click handler is detached again in
 * OnDestroyView.
 */
using System;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.EventActions;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.EventActions
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.middleSidePanelContainer, true)]
    [Register("SortAnimalActionView")]
    public class SortAnimalActionView :
        BaseActionView<SortAnimalActionViewModel>
    {
        private View _rootView;

        private ScrollView _scrollView;

        private CheckBox _repeatesForCheckBox;

        public override View OnCreateView(LayoutInflater inflater,
            ViewGroup container,
            Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            _rootView = this.BindingInflate(Resource.Layout.view_sort_animal_action, null);

            _repeatesForCheckBox = _rootView.FindViewById<CheckBox>(Resource.Id.repeatesForCheckBox);
            _repeatesForCheckBox.Click += RepeatesForCheckBoxClick;

            return _rootView;
        }

        private void RepeatesForCheckBoxClick(object sender, EventArgs e)
        {
            // The scroll view is looked up on each click rather than once in OnCreateView.
            _scrollView = _rootView.FindViewById<ScrollView>(Resource.Id.addAnimalActionScrollView);

            ((Activity) Context).RunOnUiThread(()
                                  =>
                                  {
                                      // Post queues the scroll on the view's message queue, so it
                                      // runs after the click has been handled and the layout can
                                      // reflect the change.
                                      _scrollView.Post(AdjustScrollView);
                                  });
        }

        private void AdjustScrollView()
        {
            // FullScroll downward moves to the bottom edge of the scroll view's content.
            _scrollView.FullScroll(FocusSearchDirection.Down);
        }

        public override void OnDestroyView()
        {
            // Unsubscribes so the check box no longer calls back into this fragment once its view
            // is gone.
            _repeatesForCheckBox.Click -= RepeatesForCheckBoxClick;
            base.OnDestroyView();
        }
    }
}
