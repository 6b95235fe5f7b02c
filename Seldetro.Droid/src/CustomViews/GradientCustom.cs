/*
 * Shader factory that builds a top-to-bottom linear gradient for a ShapeDrawable, turning theme
 * color names into ARGB values on every resize.
 */
using Android.Graphics;
using Android.Graphics.Drawables;

using Seldetro.Droid.Utiles;

namespace Seldetro.Droid.CustomViews
{
    public class GradientCustom : ShapeDrawable.ShaderFactory
    {
        float[] _position;
        string[] _colors;

        public GradientCustom(float[] position, string[] colors)
        {
            _colors = colors;
            _position = position;
        }

        public override Shader Resize(int width, int height)
        {
            int[] colors = new int[_colors.Length];

            for (int i = 0; i < _colors.Length; i++)
            {
                colors[i] = AppThemeUtil.GetAppColor(_colors[i]).ToArgb();
            }

            // Positions must be null or match the color count. Mirror reflects the gradient past
            // its ends.
            Shader lineGradient = new LinearGradient(0, 0, 0, height, colors, _position, Shader.TileMode.Mirror);
            return lineGradient;
        }
    }
}
