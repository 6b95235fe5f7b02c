using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Seldetro.Droid.CustomControls
{
    /// <summary>
    /// EditText that tells a listener when the soft keyboard is closed with the back key, which a
    /// plain EditText does not report.
    /// </summary>
    public class CustomEditText : EditText
    {
        private IBackPressedListener _backPressedListener;

        public CustomEditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public CustomEditText(Context context) : base(context)
        {
        }

        public CustomEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Null removes the listener.
        /// </summary>
        public void SetBackPressedListener(IBackPressedListener listener)
        {
            _backPressedListener = listener;
        }

        public override bool OnKeyPreIme([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            // Reported on key up only, so one back press is reported once.
            if (keyCode == Keycode.Back && e.Action == KeyEventActions.Up)
            {
                _backPressedListener?.OnImeBack(this);
            }

            return base.OnKeyPreIme(keyCode, e);
        }

        public interface IBackPressedListener
        {
            void OnImeBack(CustomEditText editText);
        }
    }
}
