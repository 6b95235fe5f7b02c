// Plain stand-in of the GifImageView binding (Felipecsl.GifImageViewLib) for running Seldetro off the phone:
// the view keeps the GIF bytes set on it and whether it is animating. Nothing is drawn.
using Android.Content;
using Android.Util;
using Android.Widget;

namespace Felipecsl.GifImageViewLib
{
    public class GifImageView : ImageView
    {
        public GifImageView(Context context) : base(context)
        {
        }

        public GifImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public byte[] Bytes { get; private set; }

        public bool IsAnimating { get; private set; }

        public void SetBytes(byte[] bytes) => Bytes = bytes;

        public void StartAnimation() => IsAnimating = true;
    }
}
