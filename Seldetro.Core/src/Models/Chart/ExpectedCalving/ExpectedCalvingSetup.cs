/*
 * Chart setup for the expected-calving widget, serialized with Json.NET. Each of the four boolean
 * calculation flags has a setter that stores the value and then builds a matching SetupInfoModel.
 * That SetupInfoModel is visible, in the legend and removable, and its IsSelected copies the flag.
 * The Setup properties stay null until their flag is first assigned, whether by code or by
 * deserialization. Each assignment replaces the Setup property with a new object, so a reference
 * held to an older SetupInfoModel no longer follows the flag.
 */
using Seldetro.Core.Models.Chart.Setup;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Chart.ExpectedCalving
{
    public class ExpectedCalvingSetup : BaseSetupModel
    {
        /// <summary>
        /// Written to JSON as widgetName, with the fixed value given here.
        /// </summary>
        [JsonProperty(PropertyName = "widgetName")]
        public readonly string WidgetName = "ExpectedCalving";

        private bool _expectedCalvingsCowsCalculation;

        [JsonProperty(PropertyName = "ExpectedCalvingsCowsCalculation")]
        public bool ExpectedCalvingsCowsCalculation
        {
            get { return _expectedCalvingsCowsCalculation; }
            set
            {
                _expectedCalvingsCowsCalculation = value;
                // This is rebuilt on every set, even when the value is unchanged. IsSelected reads
                // the field just assigned, so it equals value.
                ExpectedCalvingsCowsCalculationSetup = new SetupInfoModel
                {
                    IsVisible = true,
                    IsInLegend = true,
                    IsRemovable = true,
                    IsSelected = ExpectedCalvingsCowsCalculation
                };
            }
        }

        /// <summary>
        /// The private setter means only the flag's setter replaces this; it is null until the flag
        /// is first set.
        /// </summary>
        public SetupInfoModel ExpectedCalvingsCowsCalculationSetup { get; private set; }

        private bool _expectedCalvingsHeifersCalculation;

        [JsonProperty(PropertyName = "ExpectedCalvingsHeifersCalculation")]
        public bool ExpectedCalvingsHeifersCalculation
        {
            get { return _expectedCalvingsHeifersCalculation; }
            set
            {
                _expectedCalvingsHeifersCalculation = value;
                ExpectedCalvingsHeifersCalculationSetup = new SetupInfoModel
                {
                    IsVisible = true,
                    IsInLegend = true,
                    IsRemovable = true,
                    IsSelected = ExpectedCalvingsHeifersCalculation
                };
            }
        }

        public SetupInfoModel ExpectedCalvingsHeifersCalculationSetup { get; private set; }

        private bool _expectedDryOffsCalculation;

        [JsonProperty(PropertyName = "ExpectedDryOffsCalculation")]
        public bool ExpectedDryOffsCalculation
        {
            get { return _expectedDryOffsCalculation; }
            set
            {
                _expectedDryOffsCalculation = value;
                ExpectedDryOffsCalculationSetup = new SetupInfoModel
                {
                    IsVisible = true,
                    IsInLegend = true,
                    IsRemovable = true,
                    IsSelected = ExpectedDryOffsCalculation
                };
            }
        }

        public SetupInfoModel ExpectedDryOffsCalculationSetup { get; private set; }

        private bool _differenceExpectedCalvingsAndDryOffsCalculation;

        [JsonProperty(PropertyName = "DifferenceExpectedCalvingsAndDryOffsCalculation")]
        public bool DifferenceExpectedCalvingsAndDryOffsCalculation
        {
            get { return _differenceExpectedCalvingsAndDryOffsCalculation; }
            set
            {
                _differenceExpectedCalvingsAndDryOffsCalculation = value;
                // Same pattern as the other three flags: true gives a selected entry, and false
                // gives an unselected one that is still visible and removable.
                DifferenceExpectedCalvingsAndDryOffsCalculationSetup = new SetupInfoModel
                {
                    IsVisible = true,
                    IsInLegend = true,
                    IsRemovable = true,
                    IsSelected = DifferenceExpectedCalvingsAndDryOffsCalculation
                };
            }
        }

        public SetupInfoModel DifferenceExpectedCalvingsAndDryOffsCalculationSetup { get; private set; }
    }
}
