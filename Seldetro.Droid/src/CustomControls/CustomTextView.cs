using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Widget;

namespace Seldetro.Droid.CustomControls
{
    /// <summary>
    /// TextView that can take a font from the app's assets and mark a search term in its text.
    /// </summary>
    public class CustomTextView : TextView
    {
        public CustomTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public CustomTextView(Context context) : base(context)
        {
        }

        public CustomTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// assetPath is relative to the assets folder, e.g. "Fonts/GuardianSans-Light.otf".
        /// </summary>
        public void SetCustomFont(string assetPath)
        {
            Typeface = Typeface.CreateFromAsset(Context.Assets, assetPath);
        }

        /// <summary>
        /// Shows the first occurrence of term in the current text in bold, ignoring case; an empty
        /// term or one not found leaves the text plain.
        /// </summary>
        public void ApplayTextStyle(string term)
        {
            var text = Text;
            if (string.IsNullOrEmpty(term) || string.IsNullOrEmpty(text))
                return;

            var start = text.IndexOf(term, StringComparison.OrdinalIgnoreCase);
            if (start < 0)
                return;

            var styledText = new SpannableString(text);
            styledText.SetSpan(new StyleSpan(TypefaceStyle.Bold), start, start + term.Length, SpanTypes.ExclusiveExclusive);
            TextFormatted = styledText;
        }
    }
}
