// Plain stand-in of the Android host (Mono.Android / support libraries) for running Seldetro off the phone:
// colours, fonts, bitmaps and drawables as plain values. Nothing is drawn.
using System.Collections.Generic;
using Android.Content.Res;
using Android.Runtime;

namespace Android.Graphics
{
    public struct Color
    {
        private readonly int _argb;

        public Color(int argb)
        {
            _argb = argb;
        }

        public static Color Black => new Color(unchecked((int)0xFF000000));

        public static Color White => new Color(unchecked((int)0xFFFFFFFF));

        public static Color Transparent => new Color(0);

        public static Color ParseColor(string colorString) => new Color(ResourceTable.ParseColor(colorString));

        public int ToArgb() => _argb;

        public static implicit operator int(Color color) => color._argb;

        public override string ToString() => "#" + ((uint)_argb).ToString("X8");
    }

    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1
    }

    public class Typeface : Java.Lang.Object
    {
        private Typeface(string path)
        {
            Path = path;
        }

        public string Path { get; }

        /// <summary>
        /// The asset manager is ignored and nothing is read, so any path gives a Typeface, where
        /// Android fails when the asset cannot be loaded.
        /// </summary>
        public static Typeface CreateFromAsset(AssetManager mgr, string path) => new Typeface(path);
    }

    public class PointF : Java.Lang.Object
    {
        public PointF(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; set; }

        public float Y { get; set; }
    }

    public class Rect : Java.Lang.Object
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }

    public class RectF : Java.Lang.Object
    {
        public float Left;
        public float Top;
        public float Right;
        public float Bottom;

        public float Width() => Right - Left;

        public float Height() => Bottom - Top;
    }

    public class Paint : Java.Lang.Object
    {
        public Color Color { get; set; }

        public Typeface Typeface { get; private set; }

        public Typeface SetTypeface(Typeface typeface)
        {
            Typeface = typeface;
            return typeface;
        }
    }

    public class Canvas : Java.Lang.Object
    {
    }

    public class Bitmap : Java.Lang.Object
    {
        internal Bitmap(int resourceId)
        {
            ResourceId = resourceId;
        }

        public int ResourceId { get; }

        public bool IsRecycled { get; private set; }

        public void Recycle() => IsRecycled = true;
    }

    public class BitmapFactory : Java.Lang.Object
    {
        /// <summary>
        /// The options are ignored, so a bitmap is always returned, even with InJustDecodeBounds
        /// set, where Android returns null for that case.
        /// </summary>
        public static Bitmap DecodeResource(Resources res, int id, Options opts) => new Bitmap(id);

        public class Options : Java.Lang.Object
        {
            public bool InScaled { get; set; } = true;

            public bool InJustDecodeBounds { get; set; }
        }
    }

    public class Shader : Java.Lang.Object
    {
        public enum TileMode
        {
            Clamp = 0,
            Repeat = 1,
            Mirror = 2
        }
    }

    public class LinearGradient : Shader
    {
        /// <summary>
        /// Only the colours are kept, with no check, where Android rejects fewer than two colours
        /// or a positions array of another length.
        /// </summary>
        public LinearGradient(float x0, float y0, float x1, float y1, int[] colors, float[] positions, [GeneratedEnum] TileMode tile)
        {
            Colors = colors;
        }

        public int[] Colors { get; }
    }

    public class PorterDuff : Java.Lang.Object
    {
        public enum Mode
        {
            Clear = 0,
            SrcIn = 5
        }
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        public Color? ColorFilter { get; private set; }

        /// <summary>
        /// The callback is dropped here, where Android keeps it to ask for redraws.
        /// </summary>
        public void SetCallback(ICallback cb)
        {
        }

        public void SetColorFilter(Color color, PorterDuff.Mode mode) => ColorFilter = color;

        /// <summary>A colour resource gives a ColorDrawable, anything else a BitmapDrawable holding the resource id.</summary>
        internal static Drawable FromResource(Resources res, int id)
        {
            return ResourceTable.GetName("Color", id) != null
                ? new ColorDrawable(new Color(res.GetColor(id)))
                : (Drawable)new BitmapDrawable(res, new Bitmap(id));
        }

        public interface ICallback : IJavaObject
        {
        }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Resources res, Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
            Color = color;
        }

        public Color Color { get; }
    }

    public enum ShapeType
    {
        Rectangle = 0,
        Oval = 1
    }

    public class GradientDrawable : Drawable
    {
        public int Color { get; private set; }

        public ShapeType Shape { get; private set; }

        public void SetSize(int width, int height)
        {
        }

        public void SetShape(ShapeType shape) => Shape = shape;

        public void SetColor(int argb) => Color = argb;

        public void SetCornerRadius(float radius)
        {
        }
    }

    public class DrawableContainer : Drawable
    {
        public int SelectedIndex { get; private set; } = -1;

        /// <summary>
        /// Any index is stored and true returned, where Android returns false for the index already
        /// selected and selects nothing for one out of range.
        /// </summary>
        public virtual bool SelectDrawable(int index)
        {
            SelectedIndex = index;
            return true;
        }
    }

    /// <summary>Start() selects each frame in turn at once (nothing is drawn, so no time passes).</summary>
    public class AnimationDrawable : DrawableContainer
    {
        private readonly List<(Drawable Frame, int Duration)> _frames = new List<(Drawable, int)>();
        private bool _running;

        public int NumberOfFrames => _frames.Count;

        public bool OneShot { get; set; }

        public bool IsRunning => _running;

        public Drawable GetFrame(int index) => _frames[index].Frame;

        public int GetDuration(int i) => _frames[i].Duration;

        public void AddFrame(Drawable frame, int duration) => _frames.Add((frame, duration));

        public void Start()
        {
            _running = true;
            for (var i = 0; i < _frames.Count && _running; i++)
            {
                SelectDrawable(i);
            }

            _running = false;
        }

        public void Stop() => _running = false;
    }

    public class ShapeDrawable : Drawable
    {
        public ShaderFactory Factory { get; private set; }

        public void SetShaderFactory(ShaderFactory fact) => Factory = fact;

        public abstract class ShaderFactory : Java.Lang.Object
        {
            public abstract Shader Resize(int width, int height);
        }
    }
}
