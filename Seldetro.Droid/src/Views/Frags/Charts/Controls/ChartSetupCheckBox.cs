/*
 * A chart-setup checkbox whose background follows its state. On API 21 and above, Init sets a
 * ripple background once and SetImage returns at once. Below 21, every assignment to Selected,
 * Enabled or Checked calls SetImage, which chooses one of three images for the background.
 */
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Seldetro.Droid.Utiles;

using AppCompatCheckBox = Android.Support.V7.Widget.AppCompatCheckBox;
using Build = Android.OS.Build;


namespace Seldetro.Droid.Views.Frags.Charts.Controls
{
    public class ChartSetupCheckBox : AppCompatCheckBox
    {
        public ChartSetupCheckBox(IntPtr javaReference, JniHandleOwnership transfer)
           : base(javaReference, transfer)
        { Init(); }

        public ChartSetupCheckBox(Context context) : base(context) { Init(); }

        public ChartSetupCheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { Init(); }

        public ChartSetupCheckBox(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Init(); }

        private void Init()
        {

            // Sets the ripple drawable only on API 21 and above; older devices get their
            // background from SetImage when state changes.
            if ((int)Build.VERSION.SdkInt >= 21)
                SetBackgroundResource(Resource.Drawable.ripple_Background);
        }

        public override bool Selected
        {
            get => base.Selected;
            set
            {
                base.Selected = value;
                SetImage();
            }
        }

        public override bool Enabled
        {
            get => base.Enabled;
            set
            {
                base.Enabled = value;
                SetImage();
            }
        }

        public override bool Checked
        {
            get => base.Checked;
            set
            {
                base.Checked = value;
                SetImage();
            }
        }

        /// <summary>
        /// Disabled takes precedence over checked or selected. For example, a checked but disabled
        /// box shows the disabled image, while an enabled unchecked one shows the filled image.
        /// </summary>
        private void SetImage()
        {
            if ((int)Build.VERSION.SdkInt >= 21)//Lollipop
                return;

            var resource = Resource.Drawable.img_TempSunFilled;
            if (Selected || Checked)
                resource = Resource.Drawable.img_TempSunOutlinedChecked;

            if (!Enabled)
                resource = Resource.Drawable.img_TempSunOutlinedDisabled;

            SetBackgroundResource(resource);

        }

    }
}
