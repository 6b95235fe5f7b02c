/*
 * Specializes the generic picker binding to the control's SelectedTime, a nullable TimeSpan, and
 * its SelectedTimeChanged event. Subscribing, pushing values and cleanup all happen in the base
 * class, which calls these four members.
 */
using System;
using Seldetro.Droid.CustomControls.DateTime;

namespace Seldetro.Droid.CustomBinding
{
    /// <summary>
    /// Two-way binding of the picker's selected time ("SelectedTime").
    /// </summary>
    public class DatePickerTimeTargetBinding : DatePickerTargetBinding<TimeSpan>
    {
        public DatePickerTimeTargetBinding(CustomDateTimePickerControl target) : base(target)
        {
        }

        /// <summary>
        /// A null from the control reaches the view model as null, and a null set from the view
        /// model is written to SelectedTime as null.
        /// </summary>
        protected override TimeSpan? GetValue(CustomDateTimePickerControl control) => control.SelectedTime;

        protected override void SetValue(CustomDateTimePickerControl control, TimeSpan? value) => control.SelectedTime = value;

        protected override void AddChangedHandler(CustomDateTimePickerControl control, EventHandler handler) => control.SelectedTimeChanged += handler;

        protected override void RemoveChangedHandler(CustomDateTimePickerControl control, EventHandler handler) => control.SelectedTimeChanged -= handler;
    }
}
