using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Android.Text;
using Android.Views;
using Android.Widget;
using Seldetro.Core.Enums;
using Seldetro.Core.Infra;
using Seldetro.Core.Models.Enums.Error;
using Seldetro.Core.Models.Errors;
using Seldetro.Droid.CustomViews;
using Seldetro.Droid.Extensions;

namespace Seldetro.Droid.Utiles
{
    /// <summary>
    /// App colours, fonts, icons and backgrounds. Colours are given as "#RRGGBB" or "#AARRGGBB"
    /// strings and icons by drawable name.
    /// </summary>
    public static class AppThemeUtil
    {
        /// <summary>
        /// A null or empty value gives a transparent colour.
        /// </summary>
        public static Color GetAppColor(string hex)
        {
            if (string.IsNullOrEmpty(hex))
            {
                return Color.Transparent;
            }

            return Color.ParseColor(hex);
        }

        /// <summary>
        /// The path is relative to the app's assets, e.g. "Fonts/GuardianSans-Light.otf".
        /// </summary>
        public static Typeface GetFont(string fontPath)
        {
            return Typeface.CreateFromAsset(Application.Context.Assets, fontPath);
        }

        /// <summary>
        /// Returns 0 when no drawable has that name.
        /// </summary>
        public static int GetIconIdentifier(string iconName)
        {
            if (string.IsNullOrEmpty(iconName))
            {
                return 0;
            }

            return Application.Context.Resources.GetIdentifier(iconName, "drawable", Application.Context.PackageName);
        }

        /// <summary>
        /// Returns null when no drawable has that name.
        /// </summary>
        public static Drawable GetIcon(this Context context, string iconName)
        {
            var iconId = GetIconIdentifier(iconName);
            if (iconId == 0)
            {
                return null;
            }

            return ContextCompat.GetDrawable(context, iconId);
        }

        /// <summary>
        /// Replaces the view's background with the app's vertical background gradient.
        /// </summary>
        public static void AddGradientBackGround(this View view)
        {
            if (view == null)
            {
                return;
            }

            var background = new ShapeDrawable();
            background.SetShaderFactory(new GradientCustom(AppConsts.Colors.BackgroundGradientPosition, AppConsts.Colors.BackgroundGradientColor));
            view.Background = background;
        }

        /// <summary>
        /// A shape background keeps its shape and only takes the new colour.
        /// </summary>
        public static void SetBackgroundColor(View view, string color)
        {
            if (view == null)
            {
                return;
            }

            if (view.Background is GradientDrawable shape)
            {
                shape.SetColor(GetAppColor(color));
            }
            else
            {
                view.SetBackgroundColor(GetAppColor(color));
            }
        }

        public static void SetErrorControl(View view, bool hasError)
        {
            view?.SetBackgroundResource(hasError ? Resource.Drawable.background_control_error : Resource.Drawable.background_control_default);
        }

        /// <summary>
        /// Marks the input of each error: the one its field name names in tagForView, else the one
        /// errorsAction gives for its error type.
        /// </summary>
        public static void SetErrorControls(IEnumerable<ErrorModel> errors, Dictionary<string, View> tagForView, Dictionary<ErrorTypes, Func<View>> errorsAction, bool hasError)
        {
            foreach (var error in errors)
            {
                View errorView = null;
                if (error.FieldName != null && tagForView.ContainsKey(error.FieldName))
                {
                    errorView = tagForView[error.FieldName];
                }
                else if (errorsAction.ContainsKey(error.Key))
                {
                    errorView = errorsAction[error.Key]();
                }

                if (errorView != null)
                {
                    SetErrorControl(errorView, hasError);
                }
            }
        }

        /// <summary>
        /// NumericType.None leaves the input type the layout gave.
        /// </summary>
        public static void SetKeyboardType(View view, NumericType numericType)
        {
            if (!(view is TextView textView))
            {
                return;
            }

            switch (numericType)
            {
                case NumericType.Intger:
                    textView.InputType = InputTypes.ClassNumber;
                    break;
                case NumericType.Double:
                    textView.InputType = InputTypes.ClassNumber | InputTypes.NumberFlagDecimal;
                    break;
            }
        }

        /// <summary>
        /// Margins are in dp; a null side keeps its current margin.
        /// </summary>
        public static void SetMargin(this View view, int? left = null, int? top = null, int? right = null, int? bottom = null)
        {
            if (!(view?.LayoutParameters is ViewGroup.MarginLayoutParams margins))
            {
                return;
            }

            margins.SetMargins(
                left.HasValue ? ((float)left.Value).DipToPx() : margins.LeftMargin,
                top.HasValue ? ((float)top.Value).DipToPx() : margins.TopMargin,
                right.HasValue ? ((float)right.Value).DipToPx() : margins.RightMargin,
                bottom.HasValue ? ((float)bottom.Value).DipToPx() : margins.BottomMargin);
            view.LayoutParameters = margins;
            view.RequestLayout();
        }

        public static void SetStatusBarColor(Activity activity, string color)
        {
            activity?.Window?.SetStatusBarColor(GetAppColor(color));
        }

        public static void SetColorFilterCompat(this Drawable drawable, Color color, PorterDuff.Mode mode)
        {
            drawable?.SetColorFilter(color, mode);
        }

        /// <summary>
        /// Walks the whole subtree, depth first.
        /// </summary>
        public static IEnumerable<T> FindAllChildernByType<T>(this ViewGroup viewGroup) where T : View
        {
            for (var i = 0; i < viewGroup.ChildCount; i++)
            {
                var child = viewGroup.GetChildAt(i);
                if (child is T match)
                {
                    yield return match;
                }

                if (child is ViewGroup childGroup)
                {
                    foreach (var inner in childGroup.FindAllChildernByType<T>())
                    {
                        yield return inner;
                    }
                }
            }
        }
    }
}
