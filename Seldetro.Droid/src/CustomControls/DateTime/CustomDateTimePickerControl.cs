using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Seldetro.Core.Enums;
using Seldetro.Core.Infra;
using Seldetro.Core.IProviders;

namespace Seldetro.Droid.CustomControls.DateTime
{
    /// <summary>
    /// Date and time entry made of two display fields (DateTimePickerLayout). It holds the selected
    /// date and time, shows them formatted, and raises a change event for each, which the
    /// SelectedDate and SelectedTime target bindings listen to.
    /// </summary>
    public class CustomDateTimePickerControl : LinearLayout
    {
        private System.DateTime? _selectedDate;
        private TimeSpan? _selectedTime;
        private DatePickerDisplayMode _mode;
        private TextView _dateText;
        private TextView _timeText;

        public CustomDateTimePickerControl(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public CustomDateTimePickerControl(Context context) : base(context)
        {
            Init(context);
        }

        public CustomDateTimePickerControl(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(context);
        }

        public event EventHandler SelectedDateChanged;

        public event EventHandler SelectedTimeChanged;

        public System.DateTime? SelectedDate
        {
            get => _selectedDate;
            set
            {
                if (_selectedDate == value)
                    return;

                _selectedDate = value;
                UpdateDisplay();
                SelectedDateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public TimeSpan? SelectedTime
        {
            get => _selectedTime;
            set
            {
                if (_selectedTime == value)
                    return;

                _selectedTime = value;
                UpdateDisplay();
                SelectedTimeChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The earliest date the picker offers (its time of day is ignored); none when null.
        /// </summary>
        public System.DateTime? MinDate { get; set; }

        /// <summary>
        /// On MinDate's day, the earliest time the picker offers.
        /// </summary>
        public TimeSpan? MinTime { get; set; }

        /// <summary>
        /// DateOnly hides the time field, TimeOnly hides the date field, Default shows both.
        /// </summary>
        public DatePickerDisplayMode Mode
        {
            get => _mode;
            set
            {
                _mode = value;
                UpdateDisplay();
            }
        }

        private void Init(Context context)
        {
            LayoutInflater.From(context).Inflate(Resource.Layout.DateTimePickerLayout, this, true);
            _dateText = FindViewById<TextView>(Resource.Id.txt_display_date);
            _timeText = FindViewById<TextView>(Resource.Id.txt_display_Time);
            UpdateDisplay();
        }

        private void UpdateDisplay()
        {
            var dateTimeProvider = AppServices.GetIocDependcy<IDateTimeProvider>();

            if (_dateText != null)
            {
                _dateText.Visibility = Mode == DatePickerDisplayMode.TimeOnly ? ViewStates.Gone : ViewStates.Visible;
                _dateText.Text = SelectedDate.HasValue ? dateTimeProvider.GetDateFormatted(SelectedDate.Value) : string.Empty;
            }

            if (_timeText != null)
            {
                _timeText.Visibility = Mode == DatePickerDisplayMode.DateOnly ? ViewStates.Gone : ViewStates.Visible;
                _timeText.Text = SelectedTime.HasValue ? dateTimeProvider.GetTimeFormatted(System.DateTime.Today.Add(SelectedTime.Value)) : string.Empty;
            }
        }
    }
}
