/*
 * Exposes the Android view's Selected state as IsSelected, so it can be set like a plain property.
 * Setting it also invalidates the view, so the view redraws with the new state.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Seldetro.Droid.CustomControls
{
    /// <summary>
    /// Lower part of a newborn button; it carries the button's selected state.
    /// </summary>
    public class NewbornDetailsButtonFooterView : View
    {
        public NewbornDetailsButtonFooterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public NewbornDetailsButtonFooterView(Context context) : base(context)
        {
        }

        public NewbornDetailsButtonFooterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public bool IsSelected
        {
            get => Selected;
            set
            {
                Selected = value;
                // Asks for a redraw on every set, even when the value did not change.
                Invalidate();
            }
        }
    }
}
