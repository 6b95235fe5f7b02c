/*
 * Connects the control's SelectedObject to a view model property in both directions. Writing from
 * the view model to the view is left to the property-info base class. The opposite direction comes
 * from subscribing to the control's SelectedObjectChanged event and passing the new SelectedObject
 * on through FireValueChanged. The _subscribed flag makes Dispose remove the handler only after a
 * subscription actually happened.
 */
using System;
using System.Reflection;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using Seldetro.Droid.CustomControls;

namespace Seldetro.Droid.CustomBinding
{
    /// <summary>
    /// Two-way binding of CustomAutoCompleteTextView.SelectedObject: the view model hears every
    /// selection the user makes in the list.
    /// </summary>
    public class CustomMvxAutoCompleteTextViewSelectedObjectTargetBinding : MvxPropertyInfoTargetBinding<CustomAutoCompleteTextView>
    {
        /// <summary>
        /// True only once the handler has been attached, so Dispose never detaches a handler that
        /// was never added.
        /// </summary>
        private bool _subscribed;

        public CustomMvxAutoCompleteTextViewSelectedObjectTargetBinding(object target, PropertyInfo targetPropertyInfo)
            : base(target, targetPropertyInfo)
        {
        }

        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        public override void SubscribeToEvents()
        {
            var autoComplete = View;
            // Without a control nothing is subscribed, and changes made in the view never reach
            // the view model.
            if (autoComplete == null)
            {
                return;
            }

            autoComplete.SelectedObjectChanged += OnSelectedObjectChanged;
            _subscribed = true;
        }

        private void OnSelectedObjectChanged(object sender, EventArgs e)
        {
            // Reads the current value from the view at the time of the event; if the view has
            // gone, null is reported.
            FireValueChanged(View?.SelectedObject);
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && _subscribed)
            {
                var autoComplete = View;
                if (autoComplete != null)
                {
                    autoComplete.SelectedObjectChanged -= OnSelectedObjectChanged;
                }

                _subscribed = false;
            }

            base.Dispose(isDisposing);
        }
    }
}
