/*
 * Abstract MvvmCross fragment base that writes each lifecycle step to the debug trace provider. It
 * passes navigation events on to view-models that implement INavigationAware, and it pushes the
 * bound title to the hosting MainView. Title and ViewModelInitialize are settable properties used
 * as binding targets; setting ViewModelInitialize to true runs the ViewModelInitialized hook.
 * AddBlocker covers a parent layout with a clickable view whose height is the summed measured
 * height of the parent's descendants, so touches on it are consumed.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Seldetro.Core.IProviders;
using Seldetro.Core.Infra;
using Seldetro.Core.Interfaces;
using Seldetro.Droid.Views.Frags.Settings;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.ViewModels;
using MvvmCross.Binding.BindingContext;
using Seldetro.Core.ViewModels;

namespace Seldetro.Droid.Views.Frags
{
    public abstract class BaseFragmentView<T> : MvxFragment<T> where T : MvxViewModel
    {
        /// <summary>
        /// Resolved once per fragment instance from the app's IoC container and used only for
        /// lifecycle logging.
        /// </summary>
        private readonly IDebugTraceProvider _debugTrace = AppServices.GetIocDependcy<IDebugTraceProvider>();
        /// <summary>
        /// Created by the first AddBlocker call and reused by later calls; nothing here removes it.
        /// </summary>
        private View _viewBlocker;
        private string _title;
        private bool _viewModelInitialize;

        public BaseFragmentView()
        {
        }

        /// <summary>
        /// Constructor Xamarin.Android uses when it wraps an existing Java-side instance.
        /// </summary>
        public BaseFragmentView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Null whenever Activity is not a MainView, including while the fragment is detached.
        /// </summary>
        public MainView ParentActivity => Activity as MainView;

        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                // A null title is stored but not sent, so the activity keeps whatever title it
                // showed before.
                if (_title != null)
                {
                    ParentActivity?.SetContextTitle(_title);
                }
            }
        }

        /// <summary>
        /// View-model is fully initialize.
        /// </summary>
        public bool ViewModelInitialize
        {
            get => _viewModelInitialize;
            set
            {
                _viewModelInitialize = value;
                // Setting false only stores the flag, while each assignment of true calls the hook
                // again, so overrides may run more than once.
                if (_viewModelInitialize)
                {
                    ViewModelInitialized();
                }
            }
        }
        /// <summary>
        /// Override point for subclasses that need the view-model to be fully loaded before they
        /// act.
        /// </summary>
        protected virtual void ViewModelInitialized() { }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            _debugTrace.LogViewState(typeof(T), "Android --> On Create", "");
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);

            _debugTrace.LogViewState(typeof(T), "Android --> On Create View", "");
            return view;

        }
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _debugTrace.LogViewState(typeof(T), "Android --> On Destroy View", "");

        }

        public override void OnResume()
        {
            base.OnResume();
            _debugTrace.LogViewState(typeof(T), "Android --> On Resume", "");

            // The options menu is rebuilt for this fragment each time it becomes visible, and then
            // the view-model is told it was navigated to.
            Activity.InvalidateOptionsMenu();

            (ViewModel as INavigationAware)?.OnNavigateTo();
        }

        public override void OnPause()
        {

            base.OnPause();
            _debugTrace.LogViewState(typeof(T), "Android --> On Pause", "");

            // The search bar is closed before the view-model gets OnNavigateFrom, so no search UI
            // stays open over the next screen.
            ParentActivity?.CloseSearchBar();

            (ViewModel as INavigationAware)?.OnNavigateFrom();

        }
        public override void OnDestroy()
        {
            // Bindings are cleared before base teardown and before the view-model's own OnDestroy
            // notification.
            this.ClearAllBindings();
            base.OnDestroy();
            _debugTrace.LogViewState(typeof(T), "Android --> On Destroy", "");

            (ViewModel as INavigationAware)?.OnDestroy();
        }

        /// <summary>
        /// The context must be an MvxAppCompatActivity or the cast throws. Sizes come from measured
        /// values, so they are meaningful only after a layout pass.
        /// </summary>
        protected void AddBlocker(ViewGroup parentView, Context context)
        {
            ((MvxAppCompatActivity) context).RunOnUiThread(() =>
            {
                // Example: a parent holding a 40px TextView and a LinearLayout whose children
                // measure 30px and 50px gives 40 + 30 + 50 = 120.
                var parentHeight = CalculateMeasuredHeight(parentView);
                if (_viewBlocker == null)
                {
                    _viewBlocker = new View(context)
                    {
                        LayoutParameters = new ViewGroup.LayoutParams(parentView.MeasuredWidth, parentHeight),
                        Clickable = true
                    };
                    parentView.AddView(_viewBlocker);
                }
                else
                {
                    // On later calls the existing blocker is resized in place instead of being
                    // added a second time.
                    _viewBlocker.LayoutParameters.Height = parentHeight;
                    _viewBlocker.LayoutParameters.Width = parentView.MeasuredWidthAndState;
                }
            });

        }

        /// <summary>
        /// Only the scroll view's first child is blocked, and only when it is a ViewGroup;
        /// otherwise nothing happens.
        /// </summary>
        protected void AddBlocker(ScrollView parentScroll, Context context)
        {
            if (parentScroll.GetChildAt(0) is ViewGroup view)
            {
                AddBlocker(view, context);
            }
        }

        /// <summary>
        /// Recursively sums the measured heights of leaf views, so padding, margins and dividers of
        /// the groups themselves are not counted; a view that is not a group returns its own
        /// height.
        /// </summary>
        private int CalculateMeasuredHeight(View view)
        {
            if (!(view is ViewGroup viewGroup))
            {
                return view.MeasuredHeight;
            }
            int height = 0;
            for (int i = 0; i < viewGroup.ChildCount; i++)
            {
                if (viewGroup.GetChildAt(i) is ViewGroup innerView)
                {
                    height += CalculateMeasuredHeight(innerView);
                }
                else
                {
                    height += viewGroup.GetChildAt(i).MeasuredHeight;
                }
            }

            return height;
        }
    }
}
