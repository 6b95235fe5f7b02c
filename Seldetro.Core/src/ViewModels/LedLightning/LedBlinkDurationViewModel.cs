/*
 * Backs a duration slider. Value is the raw position, and Duration is that position snapped to a
 * multiple of 10 and clamped to MinValue–MaxValue. DisplayedDuration and the edge labels come from
 * MinuetsToText, and changing a bound pulls Value back inside it, which recomputes Duration.
 */
using System;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Models.Infra;

namespace Seldetro.Core.ViewModels.LedLightning
{
    [Versioning(ViewModelType.LedBlinkDurationViewModel, "1.0")]
    public class LedBlinkDurationViewModel : BaseViewModel<InitParams>
    {
        private string _displayedDuration;
        private int _maxValue;
        private int _minValue;
        private string _leftLabel;
        private string _rightLabel;
        private double _value;
        private int _duration;

        public string DisplayedDuration
        {
            get => _displayedDuration;
            private set => SetProperty(ref _displayedDuration, value);
        }
        
        public int MaxValue
        {
            get => _maxValue;
            set
            {
                SetProperty(ref _maxValue, value);
                RightLabel = MaxValue.MinuetsToText();
                // Clamping through the Value setter rather than the field makes Duration follow
                // the new bound.
                if (Value > MaxValue)
                    Value = MaxValue;
            }
        }

        public int MinValue
        {
            get => _minValue;
            set
            {
                SetProperty(ref _minValue, value);
                LeftLabel = MinValue.MinuetsToText();
                if (Value < MinValue)
                    Value = MinValue;
            }
        }

        public string LeftLabel
        {
            get => _leftLabel;
            private set => SetProperty(ref _leftLabel, value);
        }

        public string RightLabel
        {
            get => _rightLabel;
            private set => SetProperty(ref _rightLabel, value);
        }

        public double Value
        {
            get => _value;
            set
            {
                SetProperty(ref _value, value);
                // Math.Round rounds halves to even: 47 becomes 4.7, then 5, then 50; 45 becomes
                // 4.5, then 4, then 40; 55 becomes 5.5, then 6, then 60.
                var roundedValue = (int) Math.Round(value / 10) * 10;
                // The clamp uses the raw bounds, so with MinValue 5, a Value of 3 rounds to 0 and
                // Duration becomes 5, which is not a multiple of 10.
                if (roundedValue < MinValue)
                {
                    Duration = MinValue;
                }
                else if (roundedValue > MaxValue)
                {
                    Duration = MaxValue;
                }
                else
                {
                    Duration = roundedValue;
                }
            }
        }

        public int Duration
        {
            get => _duration;
            // The private setter means Duration changes only through Value, and DisplayedDuration
            // stays in step with it.
            private set
            {
                SetProperty(ref _duration,value);
                DisplayedDuration = Duration.MinuetsToText();
            }
        }
    }
}
