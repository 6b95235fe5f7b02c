using Android.Graphics;
using Android.Text;
using Android.Text.Style;

namespace Seldetro.Droid.Utiles
{
    /// <summary>
    /// Span that draws its part of a text in the given typeface, so one text can mix fonts.
    /// </summary>
    public class CustomTypefaceSpan : MetricAffectingSpan
    {
        private readonly Typeface _typeface;

        public CustomTypefaceSpan(Typeface typeface)
        {
            _typeface = typeface;
        }

        public override void UpdateDrawState(TextPaint ds)
        {
            ds.SetTypeface(_typeface);
        }

        public override void UpdateMeasureState(TextPaint paint)
        {
            paint.SetTypeface(_typeface);
        }
    }
}
