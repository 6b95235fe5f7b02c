using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Seldetro.Droid.CustomControls.Toolbar
{
    /// <summary>
    /// Toolbar of the settings screens: a left button (menu or cancel), a title and a right button
    /// (apply). Its children come from the screen's layout and bind to the screen's
    /// SettingsToolbarWrapper.
    /// </summary>
    public class SettingsToolbar : LinearLayout
    {
        private bool _rightButtonAvailable = true;

        public SettingsToolbar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public SettingsToolbar(Context context) : base(context)
        {
        }

        public SettingsToolbar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// False disables the right button and shows it at half opacity.
        /// </summary>
        public bool RightButtonAvailable
        {
            get => _rightButtonAvailable;
            set
            {
                _rightButtonAvailable = value;

                var rightButton = FindViewById<View>(Resource.Id.right_icon_toolbar);
                if (rightButton == null)
                    return;

                rightButton.Enabled = _rightButtonAvailable;
                rightButton.Alpha = _rightButtonAvailable ? 1f : 0.5f;
            }
        }
    }
}
