/*
 * Process-wide singleton that shows one non-cancelable error dialog at a time over a given
 * activity. The dialog has a title, a body, an optional bold body, optional fonts and an optional
 * left image. _loadDialog works as the "open" flag: Show does nothing while it is set, and
 * Dismiss, reached through the close image, clears it. The dialog is built and shown inside
 * RunOnUiThread. Exceptions caught around that call are logged through ILogService.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Seldetro.Core.Infra;
using Seldetro.Core.Interfaces;
using Seldetro.Droid.Utiles;
using MvvmCross;

namespace Seldetro.Droid.CustomControls.Dialogs
{
    public class DialogError
    {

        public static DialogError Instance => Lazy.Value;

        /// <summary>
        /// Lazy's default thread-safe mode creates the single instance once, on the first access to
        /// Instance.
        /// </summary>
        private static readonly Lazy<DialogError> Lazy =
            new Lazy<DialogError>(() => new DialogError());

        private Dialog _loadDialog;
        private ImageView _closeImage;
        private ImageView _leftImage;


        public void Show(string title, string body, Activity parentActivity, string titleFont = null, string bodyFont = null, string leftTitleImage = null, string boldBody = null)
        {
            try
            {
                // A quick check on the caller's thread. The check is repeated inside the UI-thread
                // action because two calls can both pass here before either action runs.
                if (_loadDialog != null)
                {
                    return;
                }

                parentActivity.RunOnUiThread(() =>
                {
                    if (_loadDialog != null)
                        return;
                    _loadDialog = new Dialog(parentActivity, Resource.Style.ActivityLoaderStyle);

                    var view = parentActivity.LayoutInflater.Inflate(Resource.Layout.layout_system_dialog_err, null);
                    _loadDialog.SetContentView(view);
                    _loadDialog.SetCanceledOnTouchOutside(false);
                    _loadDialog.SetCancelable(false);

                    _closeImage = view.FindViewById<ImageView>(Resource.Id.DialogError_ivClose);
                    _leftImage = view.FindViewById<ImageView>(Resource.Id.DialogError_LeftImage);

                    var bodyText = view.FindViewById<CustomTextView>(Resource.Id.DialogError_tvBody);
                    var boldTextView = view.FindViewById<CustomTextView>(Resource.Id.DialogError_tvBoldBody);
                    var titleText = view.FindViewById<CustomTextView>(Resource.Id.DialogError_tvTitle);

                    titleText.Text = title;
                    bodyText.Text = body;
                    SetFont(bodyFont, bodyText);
                    SetFont(titleFont, titleText);

                    SetImage(parentActivity, leftTitleImage, _leftImage);
                    // The bold text is only filled when present; in that case both body views
                    // switch to start alignment.
                    if (!string.IsNullOrEmpty(boldBody))
                    {
                        boldTextView.Text = boldBody;
                        bodyText.Gravity = GravityFlags.Start;
                        boldTextView.Gravity = GravityFlags.Start;
                    }

                    // The dialog is not shown on a finishing activity. The field is reset so a
                    // later Show can build a fresh one.
                    if (parentActivity.IsFinishing)
                    {
                        _loadDialog = null;
                        return;
                    }
                    // The close handler is attached only just before showing, so a dialog
                    // abandoned above never receives it.
                    _closeImage.Click += CloseImage_Click;
                    _loadDialog.Show();

                });
            }
            catch (Exception e)
            {
                Mvx.IoCProvider.Resolve<ILogService>().HandleException(e);
            }

        }

        /// <summary>
        /// A null name hides the image view. Any other value, even an empty string, is passed to
        /// GetIcon.
        /// </summary>
        private void SetImage(Context ctx, string image, ImageView imageView)
        {
            if (image == null)
            {
                imageView.Visibility = ViewStates.Gone;

            }
            else
            {
                imageView.Visibility = ViewStates.Visible;
                imageView.SetImageDrawable(AppThemeUtil.GetIcon(ctx, image));
            }
        }

        /// <summary>
        /// A name maps to an asset path; for example, "Bold" becomes "Fonts/Bold.otf". A null name
        /// keeps the view's current font.
        /// </summary>
        private void SetFont(string font, CustomTextView customText)
        {
            if (font == null)
                return;
            string fontPath = $"Fonts/{font}.otf";
            customText.SetCustomFont(fontPath);
        }

        private void CloseImage_Click(object sender, EventArgs e)
        {
            Dismiss();
        }

        /// <summary>
        /// Unhooks the handler first, then dismisses and clears the field, so the next Show builds
        /// a new dialog.
        /// </summary>
        private void Dismiss()
        {
            _closeImage.Click -= CloseImage_Click;
            if (_loadDialog == null)
            {
                return;
            }

            _loadDialog.Dismiss();
            _loadDialog = null;
        }
    }

}
