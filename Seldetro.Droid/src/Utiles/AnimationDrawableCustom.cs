/*
 * Wraps an existing frame animation as a one-shot copy that reports when its last frame is shown.
 * The constructor copies each frame and its duration, reloading recycled bitmaps from resources.
 * SelectDrawable raises OnAnimationFinish at the last frame, and Recycle releases the frame
 * bitmaps afterwards.
 */
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using System;

namespace Seldetro.Droid.Utiles
{
    public class AnimationDrawableCustom : AnimationDrawable
    {
        public System.Action OnAnimationFinish;

        public AnimationDrawableCustom(AnimationDrawable aniDrawable)
        {
            OneShot = true;
            for (int i = 0; i < aniDrawable.NumberOfFrames; i++)
            {
                var f = aniDrawable.GetFrame(i) as BitmapDrawable;
                var d = aniDrawable.GetDuration(i);
                if (f.Bitmap.IsRecycled)
                {
                    // Frame i is reloaded from the drawable named splash_ plus i+1, so index 0
                    // maps to splash_1. InScaled false keeps the stored pixel size.
                    int idFrame = Application.Context.Resources.GetIdentifier("splash_" + (i + 1).ToString(), "drawable", Application.Context.PackageName);
                    var options = new BitmapFactory.Options() { InScaled = false, InJustDecodeBounds = false };
                    Bitmap image = BitmapFactory.DecodeResource(Application.Context.Resources, idFrame, options);
                    f = new BitmapDrawable(Application.Context.Resources, image);
                }
                this.AddFrame(f, d);
            }
        }
        private bool finished = false;
        public override bool SelectDrawable(int index)
        {
            var optRes = base.SelectDrawable(index);

            // Index 0 is excluded, so a single-frame animation never raises the event. The flag
            // stops any re-entrant call made during Stop or the callback from raising it twice.
            if (index != 0 && index == NumberOfFrames - 1 && !finished)
            {
                finished = true;
                Stop();
                OnAnimationFinish?.Invoke();
                finished = false;
            }

            return optRes;
        }


        public void Recycle()
        {
            for (int i = 0; i < NumberOfFrames; i++)
            {
                var frame = GetFrame(i);
                // Already recycled bitmaps are skipped; frame callbacks are cleared either way.
                if (frame is BitmapDrawable && !((BitmapDrawable)frame).Bitmap.IsRecycled)
                {
                    ((BitmapDrawable)frame).Bitmap.Recycle();
                }
                frame.SetCallback(null);
            }

            SetCallback(null);

        }
    }
}
