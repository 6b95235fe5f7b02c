/*
 * ConstraintLayout that inflates the flyout alert layout into itself and fills an icon, a header,
 * a description and up to two buttons from FlyoutData. SetFlyoutData applies colors, hides views
 * that have no content and wires the cancel button. SetFlyoutConfirmationData does all of that and
 * then sets up the confirm button too. A click first runs the action supplied in the data, then
 * raises the view's own event, which the adapter uses to fade the flyout out. Every constructor
 * calls Initialize, so the child lookups exist before any setter runs.
 */
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Support.Constraints;
using Android.Util;
using Android.Views;
using Android.Widget;
using Seldetro.Core.Infra.Flyout;
using Seldetro.Droid.Utiles;
using Java.Interop;

namespace Seldetro.Droid.CustomControls.Flyout
{
    public class FlyoutView : ConstraintLayout
    {
        #region Constructors

        public event Action OnCancelClicked;

        public event Action OnConfirmClicked;

        public FlyoutView(Context context) : base(context)
        {
            Initialize();
        }

        public FlyoutView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public FlyoutView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Initialize();
        }

        public FlyoutView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(
            context, attrs, defStyleAttr, defStyleRes)
        {
            Initialize();
        }

        #endregion

        #region Properties

        private ImageView IconImageView { get; set; }

        private TextView HeaderTextView { get; set; }

        private TextView DescriptionTextView { get; set; }

        private Button CancelButton { get; set; }

        private Button ConfirmButton { get; set; }

        private Action CancelAction { get; set; }

        private Action ConfirmAction { get; set; }

        #endregion

        #region Initialization

        private void Initialize()
        {
            // Inflating with this view as root attaches the layout's children to it, so the
            // FindViewById calls below search them.
            Inflate(Context, Resource.Layout.View_FlyoutAlert, this);
            IconImageView = FindViewById<ImageView>(Resource.Id.FlyoutView_IvIcon);
            HeaderTextView = FindViewById<TextView>(Resource.Id.FlyoutView_TvHeader);
            DescriptionTextView = FindViewById<TextView>(Resource.Id.FlyoutView_TvDescription);
            CancelButton = FindViewById<Button>(Resource.Id.FlyoutView_BtnCancel);
            ConfirmButton = FindViewById<Button>(Resource.Id.FlyoutView_BtnConfirm);
        }

        #endregion

        public void SetFlyoutData(FlyoutData data)
        {
            // Colors
            SetColorsIfExists(data);

            // Icon
            SetIconValueIfExists(data.Icon);

            // Header
            SetTextIfExists(HeaderTextView, data.Title);

            // Description
            SetTextIfExists(DescriptionTextView, data.Description);

            // Cancel
            CancelAction = data.CloseAction;
            CancelButton.Text = data.CloseText;
            CancelButton.Click += CancelClicked;
        }

        public void SetFlyoutConfirmationData(FlyoutConfirmationData confirmationData)
        {
            // The base data is applied first, so the color and cancel setup also cover this
            // variant.
            SetFlyoutData(confirmationData);

            // The confirm button is made visible only here. Plain SetFlyoutData leaves it as the
            // layout defines it.
            ConfirmButton.Visibility = ViewStates.Visible;
            ConfirmAction = confirmationData.OkAction;
            ConfirmButton.Text = confirmationData.OkText;
            ConfirmButton.Click += ConfirmClicked;
        }

        #region Private methods

        /// <summary>
        /// Colors are applied every time. The text color also tints the icon and colors both
        /// buttons, including a confirm button that may be hidden.
        /// </summary>
        private void SetColorsIfExists(FlyoutData data)
        {
            var backgroundColor = AppThemeUtil.GetAppColor(data.BackgroundColor);
            var textColor = AppThemeUtil.GetAppColor(data.TextColor);

            this.SetBackgroundColor(backgroundColor);
            IconImageView.SetColorFilter(textColor);
            HeaderTextView.SetTextColor(textColor);
            DescriptionTextView.SetTextColor(textColor);
            CancelButton.SetTextColor(textColor);
            ConfirmButton.SetTextColor(textColor);
        }

        /// <summary>
        /// The icon is hidden in two cases: the name is null or empty, or GetIcon returns no
        /// drawable.
        /// </summary>
        private void SetIconValueIfExists(string iconName)
        {
            if (string.IsNullOrEmpty(iconName))
            {
                IconImageView.Visibility = ViewStates.Gone;
                return;
            }

            var icon = AppThemeUtil.GetIcon(Context, iconName);
            if (icon == null)
            {
                IconImageView.Visibility = ViewStates.Gone;
                return;
            }

            IconImageView.SetImageDrawable(icon);
        }

        /// <summary>
        /// Whitespace counts as missing, so "  " hides the view just like null does.
        /// </summary>
        private void SetTextIfExists(TextView control, string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                control.Visibility = ViewStates.Gone;
                return;
            }

            control.Text = text;
        }

        #endregion

        #region Events

        /// <summary>
        /// The action from the data runs before the event, so the caller's action runs before the
        /// adapter starts the fade-out.
        /// </summary>
        private void CancelClicked(object sender, EventArgs e)
        {
            CancelAction?.Invoke();
            OnCancelClicked?.Invoke();
        }

        private void ConfirmClicked(object sender, EventArgs e)
        {
            ConfirmAction?.Invoke();
            OnConfirmClicked?.Invoke();
        }

        #endregion
    }
}
