/*
 * Describes one event marker on a chart: its time on the X axis, icon, date text, name and
 * alignment. The three text fields raise change notification so bound views refresh.
 */
using System;
using Seldetro.Core.Enums;
using MvvmCross.ViewModels;

namespace Seldetro.Core.Models.Chart
{
    public class AnnotationModel : MvxNotifyPropertyChanged, ICloneable
    {
        #region Properties

        private string _iconName;
        private string _eventDate;
        private string _eventName;

        #region Public properties
        public AlignmentType Alignment { get; set; } = AlignmentType.Center;
        #endregion

        #endregion

        /// <summary>
        /// X and Alignment are plain auto-properties, so changing them raises no change
        /// notification.
        /// </summary>
        public DateTime X { get; set; }
        public string IconName
        {
            get => _iconName;
            set => SetProperty(ref _iconName, value);
        }
        public string EventDate
        {
            get => _eventDate;
            set => SetProperty(ref _eventDate, value);
        }
        public string EventName
        {
            get => _eventName;
            set => SetProperty(ref _eventName, value);
        }

        #region Clone

        /// <summary>
        /// Returns a new instance with the same five values. The result is always a plain
        /// AnnotationModel, even when called on CowAnnotationModel or GroupAnnotationModel, so
        /// their EventNameEnum is not carried over.
        /// </summary>
        public object Clone()
        {
            return new AnnotationModel
            {
                X = X,
                IconName = IconName,
                EventDate = EventDate,
                Alignment = Alignment,
                EventName = EventName
            };
        }
        #endregion
    }
}
