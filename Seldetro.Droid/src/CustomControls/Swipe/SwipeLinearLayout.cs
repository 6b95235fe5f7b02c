/*
 * Container that tracks which child row currently shows its swipe actions, so that opening one row
 * closes another, and raises ControlOpen with true or false as rows open and close. It also holds
 * a focus callback that rows invoke when their editor gains or loses focus.
 */
using Android.Content;
using Android.Util;
using Seldetro.Core.ViewModels;
using MvvmCross;
using MvvmCross.Binding.Attributes;
using MvvmCross.Core;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.ViewModels;
using System;
using Seldetro.Core.Models;

namespace Seldetro.Droid.CustomControls.Swipe
{
    public class SwipeLinearLayout : MvxLinearLayout
    {
        public SwipeLinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ISwipe CurrentOpenControl { get; set; }

        public event Action<bool> ControlOpen
        {
            add => _controlOpen += value;
            remove => _controlOpen -= value;
        }

        public Action<bool> ControlEntryFocusChanged { get; set; }

        /// <summary>
        /// When a different row opens, the previously open one is closed first; reopening the same
        /// row only raises the event again.
        /// </summary>
        public void Open(ISwipe rowControl)
        {
            if (CurrentOpenControl != null && CurrentOpenControl != rowControl)
                CurrentOpenControl.CloseSwipe();

            CurrentOpenControl = rowControl;

            _controlOpen?.Invoke(true);
        }

        /// <summary>
        /// Called by a row that has already closed itself, so it clears the tracked row and raises
        /// false without calling back into it.
        /// </summary>
        public void CloseSwipe(ISwipe rowControl)
        {
            CurrentOpenControl = null;
            _controlOpen?.Invoke(false);
        }

        /// <summary>
        /// Closes the tracked row if there is one, then raises false even when none was open.
        /// </summary>
        public void CloseSwipe()
        {
            if (CurrentOpenControl != null)
            {
                CurrentOpenControl.CloseSwipe();
                CurrentOpenControl = null;
            }

            _controlOpen?.Invoke(false);
        }

        private event Action<bool> _controlOpen;
    }
}
