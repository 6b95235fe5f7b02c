/*
 * Lets the user set an optional end date and end time for a do-not-breed event and submits it. The
 * setters are linked: setting either end field fills in the other when it is empty. The end date
 * defaults to StartDate and the end time to one minute after StartTime. Each change re-runs
 * ValidEndTime, which raises the end time to the start time on the same date. The start setters
 * publish MinEndDate and MinEndTime from the start values. Saving merges date and time into one
 * DateTime, or sends null when either part is missing.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Events.NonLactation;
using MvvmCross.Commands;

namespace Seldetro.Core.ViewModels.EventActions
{
    [Versioning(ViewModelType.DoNotBreedActionViewModel, "1.0")]
    public class DoNotBreedActionViewModel : ActionBaseViewModel
    {
        private DateTime? _endDate;
        #region Properties

        private TimeSpan? _endTime;
        private DateTime? _maxEndDate;
        private DateTime? _minEndDate;
        private TimeSpan? _minEndTime;

        public TimeSpan? EndTime
        {
            get => _endTime;
            set
            {
                SetProperty(ref _endTime, value);
                // Assigning EndDate here runs its setter, which skips its own fill-in because
                // EndTime already has a value, so the two setters don't recurse into each other.
                if (!EndDate.HasValue && value.HasValue)
                {
                    EndDate = StartDate;
                }

                ValidEndTime();
                ValidClearButton();
            }
        }

        public DateTime? EndDate
        {
            get => _endDate;
            set
            {
                SetProperty(ref _endDate, value);
                // Example: with StartTime 08:30, setting a date while no time is set gives an
                // EndTime of 08:31. The EndTime setter then leaves EndDate alone because it
                // already has a value.
                if (!EndTime.HasValue && value.HasValue)
                {
                    EndTime = StartTime.Add(TimeSpan.FromMinutes(1));
                }

                ValidEndTime();
                ValidClearButton();
            }
        }

        public DateTime? MaxEndDate
        {
            get => _maxEndDate;
            set => SetProperty(ref _maxEndDate, value);
        }

        public DateTime? MinEndDate
        {
            get => _minEndDate;
            set => SetProperty(ref _minEndDate, value);
        }

        public TimeSpan? MinEndTime
        {
            get => _minEndTime;
            set => SetProperty(ref _minEndTime, value);
        }

        public override DateTime StartDate
        {
            get => base.StartDate;
            set
            {
                base.StartDate = value;
                // Only the date part of StartDate is kept as the lower bound.
                MinEndDate = StartDate.Date;

                ValidEndTime();
            }
        }

        public override TimeSpan StartTime
        {
            get => base.StartTime;
            set
            {
                base.StartTime = value;
                MinEndTime = StartTime;

                ValidEndTime();
            }
        }

        private ICommand _clearEndDateCommand;

        public ICommand ClearEndDateCommand
        {
            get
            {
                // Created once on first access. Setting both fields to null triggers no fill-in,
                // because each setter fills only on a non-null value. The final ValidClearButton
                // call then disables the button.
                _clearEndDateCommand = _clearEndDateCommand ?? new MvxCommand(() =>
                {
                    EndDate = null;
                    EndTime = null;
                });

                return _clearEndDateCommand;
            }
        }

        private bool _isClearButtonEnabled;

        public bool IsClearButtonEnabled
        {
            get => _isClearButtonEnabled;
            set => SetProperty(ref _isClearButtonEnabled, value);
        }

        #endregion

        private void ValidClearButton()
        {
            // Reads the backing fields; the button is enabled while either the end date or the end
            // time is set.
            IsClearButtonEnabled = _endTime != null || _endDate != null;
        }

        /// <summary>
        /// The comparisons are lifted over the nullable values, so the correction applies only when
        /// EndDate equals StartDate exactly and EndTime is set. Example: start 10:00 and end 09:00
        /// on the same date gives EndTime 10:00. The reassignment re-enters this method through the
        /// setter, finds StartTime no longer greater, and stops.
        /// </summary>
        private void ValidEndTime()
        {
            if (StartDate == EndDate && StartTime > EndTime)
            {
                EndTime = StartTime;
            }
        }

        protected override async Task OnSaveCommand()
        {
            var endDateTemp
                = new DateTime?();

            // endDateTemp stays null unless both parts are set. Seconds are fixed at zero, and the
            // same value fills both ExpirationDate and EndDate.
            if (EndDate.HasValue)
            {
                if (EndTime.HasValue)
                {
                    endDateTemp = new DateTime(EndDate.Value.Year, EndDate.Value.Month, EndDate.Value.Day,EndTime.Value.Hours,EndTime.Value.Minutes,0);
                }
            }

            var dnb = new DoNotBreedEventModel
            {
                ExpirationDate = endDateTemp,
                EndDate = endDateTemp,
                Type = EventType.DoNotBreed
            };
            await SendEventAction(dnb);
        }

        /// <summary>
        /// Left empty: this action uses no metadata.
        /// </summary>
        protected override void SetMetaData<T>(T res)
        {
        }
    }
}
