/*
 * Shows one alert flyout at a time over an activity's root FrameLayout. ShowAlertFlyout first
 * fades out and removes any flyout found by its tag. It then builds a FlyoutView from the
 * FlyoutData, adds it with a size and gravity chosen by direction, and fades it in. A confirm or
 * cancel click fades it out again. The Activity property is set on each show and is what the click
 * handlers use to find the root view, so it always refers to the latest activity.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Seldetro.Core.Infra.Flyout;
using Seldetro.Droid.Extensions;
using Java.Lang;
using Math = System.Math;

namespace Seldetro.Droid.CustomControls.Flyout
{
    public class FlyoutAdapter
    {
        /// <summary>
        /// Set as the tag on each flyout; FindFlyoutView looks the current flyout up by this value.
        /// </summary>
        private const int FlyoutTag = 9928;
        /// <summary>
        /// Milliseconds, used for both the fade-in and the fade-out.
        /// </summary>
        private const int AnimationDuration = 400;
        private Activity Activity { get; set; }

        public async Task ShowAlertFlyout(Activity activity, FlyoutData data)
        {
            // Setup and Hide current flyout
            Activity = activity;
            var rootView = activity.GetRootView();
            // Awaiting makes the old flyout leave the hierarchy before the new one is added, so
            // only one tagged view exists at a time.
            await HideFlyoutAsync(rootView, AnimationDuration);

            // Creates and setup a new flyout
            var view = CreateFlyoutView(data.FlyoutDirection);
            SetupFlyout(rootView, view, data);

            // Shows the flyout
            ShowFlyout(view, AnimationDuration);
        }

        private FlyoutView CreateFlyoutView(FlyoutDirection direction)
        {
            return new FlyoutView(Activity);
        }

        private void SetupFlyout(FrameLayout rootView, FlyoutView view, FlyoutData data)
        {
            // Added fully transparent so ShowFlyout can fade it in from zero.
            view.Alpha = 0;
            view.Tag = FlyoutTag;

            // Setups the view
            switch (data)
            {
                case FlyoutConfirmationData confirmationData:
                    view.SetFlyoutConfirmationData(confirmationData);
                    break;

                default:
                    view.SetFlyoutData(data);
                    break;
            }

            // Gets the current visible size of the app
            var displayFrame = new Rect();
            // The visible frame is the window area not covered by system decorations. Width and
            // height are measured from it.
            rootView.GetWindowVisibleDisplayFrame(displayFrame);
            var displayWidth = displayFrame.Right - displayFrame.Left;
            var displayHeight = displayFrame.Bottom - displayFrame.Top;

            // Adds the view to activity root view
            var direction = data.FlyoutDirection;
            // Top and Bottom flyouts span the full width with wrap-content height. Every other
            // direction takes half the width and the full height. For example, a 1080x1920 frame
            // gives a Right flyout of 540x1920.
            var width = direction == FlyoutDirection.Top || direction == FlyoutDirection.Bottom ? displayWidth : displayWidth / 2;
            var height = direction == FlyoutDirection.Top || direction == FlyoutDirection.Bottom ? ViewGroup.LayoutParams.WrapContent : displayHeight;

            var gravity = direction switch
            {
                FlyoutDirection.Top => GravityFlags.Top | GravityFlags.CenterHorizontal,
                FlyoutDirection.Right => GravityFlags.Right | GravityFlags.CenterVertical,
                FlyoutDirection.Bottom => GravityFlags.Bottom | GravityFlags.CenterHorizontal,
                FlyoutDirection.Left => GravityFlags.Left | GravityFlags.CenterVertical,
                _ => GravityFlags.Center
            };

            // Create layout parameters
            var layoutParams = new FrameLayout.LayoutParams(width, height)
            {
                Gravity = gravity
            };
            layoutParams.SetMargins(0, 0, 0, 0);

            rootView.AddView(view, layoutParams);
        }

        private void ShowFlyout(FlyoutView view, int duration)
        {
            // Subscribed here and removed in HideFlyoutAsync, so a view never keeps the adapter's
            // handlers after it starts hiding.
            view.OnCancelClicked += CancelClicked;
            view.OnConfirmClicked += ConfirmClicked;
            view.Animate().Alpha(1).SetDuration(duration).Start();
        }

        private async Task HideFlyoutAsync(FrameLayout rootView, int duration)
        {
            var flyoutView = FindFlyoutView(rootView);
            if (flyoutView != null)
            {
                await HideFlyoutAsync(rootView, flyoutView, duration);
            }
        }

        /// <summary>
        /// The task completes only in the animation's end action, after the view is removed, so
        /// awaiting callers resume once the flyout is gone.
        /// </summary>
        private Task HideFlyoutAsync(FrameLayout rootView, FlyoutView view, int duration)
        {
            var compilationSource = new TaskCompletionSource<bool>();

            view.OnCancelClicked -= CancelClicked;
            view.OnConfirmClicked -= ConfirmClicked;
            view.Animate().Alpha(0).SetDuration(duration).WithEndAction(new Runnable(() =>
            {
                rootView.RemoveView(view);
                compilationSource.SetResult(true);
            }));

            return compilationSource.Task;
        }

        private FlyoutView FindFlyoutView(FrameLayout rootView)
        {
            var view = rootView.FindViewWithTag(FlyoutTag);
            // If the tagged view is not a FlyoutView, the cast gives null and nothing is hidden.
            return view as FlyoutView;
        }

        /// <summary>
        /// async void because it serves as an event handler. It hides whatever flyout is under the
        /// most recently stored Activity.
        /// </summary>
        private async void ConfirmClicked()
        {
            var rootView = Activity.GetRootView();
            await HideFlyoutAsync(rootView, AnimationDuration);
        }

        private async void CancelClicked()
        {
            var rootView = Activity.GetRootView();
            await HideFlyoutAsync(rootView, AnimationDuration);
        }
    }
}
