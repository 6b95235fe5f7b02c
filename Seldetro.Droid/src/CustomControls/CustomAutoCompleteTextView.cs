using System;
using Android.Content;
using Android.Util;
using Android.Views;
using MvvmCross.Platforms.Android.Binding.Views;

namespace Seldetro.Droid.CustomControls
{
    /// <summary>
    /// Bindable auto-complete entry (ItemsSource, PartialText, SelectedObject) whose focus changes
    /// can be handed to an action.
    /// </summary>
    public class CustomAutoCompleteTextView : MvxAutoCompleteTextView
    {
        public CustomAutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            FocusChange += OnFocusChange;
        }

        /// <summary>
        /// Called with true when the entry gains focus and false when it loses it.
        /// </summary>
        public Action<bool> FocusChangeAction { get; set; }

        public void FocusOnTextField()
        {
            RequestFocus();
        }

        private void OnFocusChange(object sender, View.FocusChangeEventArgs e)
        {
            FocusChangeAction?.Invoke(e.HasFocus);
        }
    }
}
