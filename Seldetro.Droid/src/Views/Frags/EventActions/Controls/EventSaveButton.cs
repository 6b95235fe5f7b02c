/*
 * AppCompat button whose background is an icon drawable named by the imageName styled attribute,
 * tinted white, with its opacity halved when disabled. The two XML-inflation constructors run
 * Init. Init reads the attribute and assigns Icon, whose setter swaps the background resource.
 * Only then is the white SrcIn filter applied to the new background drawable.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Seldetro.Droid.Utiles;
using System;

namespace Seldetro.Droid.Views.Frags.EventActions.Controls
{
    /// <summary>
    /// This Button control Set gray and white (darker - lighter) background in two different states
    /// </summary>
    public class EventSaveButton : AppCompatButton
    {
        string _icon;

        /// <summary>
        /// Used by the Xamarin runtime when it wraps an existing Java instance. No attributes are
        /// read here.
        /// </summary>
        public EventSaveButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {

        }

        /// <summary>
        /// Created from code without attributes, so Init is skipped, Icon stays null and the
        /// background is left as the base button sets it.
        /// </summary>
        public EventSaveButton(Context context) : base(context)
        {

        }

        public EventSaveButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(context, attrs);
        }

        public EventSaveButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init(context, attrs);
        }

        void Init(Context context, IAttributeSet attrs)
        {
            TypedArray a = context.ObtainStyledAttributes(attrs, Resource.Styleable.CustomImageName);
            Icon = a.GetString(Resource.Styleable.CustomImageName_imageName);
            // Recycle hands the TypedArray back for reuse, so it must not be read after this
            // point.
            a.Recycle();

            // SrcIn keeps the drawable's shape and alpha but paints it white. This line must
            // follow the Icon assignment, because SetBackgroundResource replaces the drawable the
            // filter acts on.
            Background.SetColorFilterCompat(Color.White, PorterDuff.Mode.SrcIn);
        }

        public string Icon
        {
            get { return _icon; }
            set
            {
                _icon = value;
                // A later Icon assignment replaces the background again, and the new drawable does
                // not carry the filter that Init applied.
                SetImage(Icon);
            }
        }
      
        private void SetImage(string imageName)
        {
            // Fallback icon when imageName is null or empty, for example when the attribute is
            // absent from the XML.
            var id = Resource.Drawable.context_add;

            if (!string.IsNullOrEmpty(imageName))
            {
                id = AppThemeUtil.GetIconIdentifier(imageName);
            }

            this.SetBackgroundResource(id);
        }
        
        public override bool Enabled
        {
            get => base.Enabled;
            set
            {
                base.Enabled = value;
                // Reads back base.Enabled rather than value, so the opacity follows the state the
                // base button actually holds: 1 when enabled, 0.5 when disabled.
                if (base.Enabled)
                {
                    Alpha = 1f;
                }
                else
                {
                    Alpha = 0.5f;
                }
            }
        }    
        
        void SetImageColor()
        {
            if (Enabled)
                Background.SetColorFilterCompat(Color.White, PorterDuff.Mode.SrcIn);
            else
                Background.SetColorFilterCompat(Color.Black, PorterDuff.Mode.SrcIn);
        }
    }
}
