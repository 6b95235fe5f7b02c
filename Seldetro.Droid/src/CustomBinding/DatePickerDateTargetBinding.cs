/*
 * Specializes the generic picker binding to the control's SelectedDate, a nullable DateTime, and
 * its SelectedDateChanged event. The base class does the subscribing, the pushing of values and
 * the cleanup, calling these four members to reach the control.
 */
using System;
using Seldetro.Droid.CustomControls.DateTime;

namespace Seldetro.Droid.CustomBinding
{
    /// <summary>
    /// Two-way binding of the picker's selected date ("SelectedDate").
    /// </summary>
    public class DatePickerDateTargetBinding : DatePickerTargetBinding<DateTime>
    {
        public DatePickerDateTargetBinding(CustomDateTimePickerControl target) : base(target)
        {
        }

        /// <summary>
        /// A null SelectedDate reaches the view model as null, and SetValue writes a null from the
        /// view model back in the same way.
        /// </summary>
        protected override DateTime? GetValue(CustomDateTimePickerControl control) => control.SelectedDate;

        protected override void SetValue(CustomDateTimePickerControl control, DateTime? value) => control.SelectedDate = value;

        protected override void AddChangedHandler(CustomDateTimePickerControl control, EventHandler handler) => control.SelectedDateChanged += handler;

        protected override void RemoveChangedHandler(CustomDateTimePickerControl control, EventHandler handler) => control.SelectedDateChanged -= handler;
    }
}
