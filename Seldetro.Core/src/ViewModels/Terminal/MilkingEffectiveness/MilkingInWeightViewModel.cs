/*
 * Formats one MilkDataModel into four text tiles: average milking time, average yield, identified
 * yield and unidentified yield. Each weight is suffixed with the translated name of the given
 * scale unit. The constructor and refreshes share UpdateData, which replaces the whole list.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Terminal.MilkingEffectiveness;
using Seldetro.Core.ViewModels.Terminal.MilkingEffectiveness.Wrappers;
using System;
using System.Collections.Generic;

namespace Seldetro.Core.ViewModels.Terminal.MilkingEffectiveness
{
    [Versioning(ViewModelType.MilkingInWeightViewModel, "1.0")]
    public class MilkingInWeightViewModel : BaseViewModel<Models.Infra.InitParams>
    {
		#region Public Properties
		public List<CowsKpiItemWrapper> CowsKpiItemSource
        {
            get
            {
                return _cowsKpiItemSource;
            }
            private set
            {
                SetProperty(ref _cowsKpiItemSource, value);
            }
        }
		#endregion

		#region Private Fields
		private List<CowsKpiItemWrapper> _cowsKpiItemSource;

		#endregion

		#region Ctor
		/// <summary>
		/// Requires both the model and the unit, because every weight string carries the unit
		/// label.
		/// </summary>
		public MilkingInWeightViewModel(MilkDataModel dataModel, ScaleUnit unit)
		{
            UpdateData(dataModel, unit);
        }

        #endregion

        #region Public Methods
        public void UpdateData(MilkDataModel dataModel, ScaleUnit unit)
        {
            // AverageMilkingTime is read as seconds. For example, 3725 becomes "01:02:05". Only
            // the Hours component is printed, so 90000 seconds (one day and one hour) shows as
            // "01:00:00".
            var averageMilkingTimeTimeSpan = TimeSpan.FromSeconds(dataModel.AverageMilkingTime);
            var averageMilkingTime = $"{averageMilkingTimeTimeSpan.Hours:00}:{averageMilkingTimeTimeSpan.Minutes:00}:{averageMilkingTimeTimeSpan.Seconds:00}";
            // The translation key is built from the enum type name and the unit's member name, in
            // the form "Enum_ScaleUnit_" followed by that name.
            var unitTranslation = TextSourceValueConverter.Instance.GetTranslation($"Enum_{nameof(ScaleUnit)}_{unit}");
            // F1 keeps one decimal in the current culture, so 12.345 becomes "12.3". The totals
            // below use their default formatting.
            var averageMilkYield = $"{dataModel.AverageYieldPerMilkingPoint:F1} {unitTranslation}";
            var totalCowsYield = $"{dataModel.TotalIdentifiedMilkYield} {unitTranslation}";
            var totalUnidentifiedYield = $"{dataModel.TotalUnidentifiedMilkYield} {unitTranslation}";
            // The tile order here is the display order. Icon keys double as tile identifiers.
            var cowsKpiItemSource = new List<CowsKpiItemWrapper>
            {
                new CowsKpiItemWrapper(averageMilkingTime, "avg_milk_time"),
                new CowsKpiItemWrapper(averageMilkYield, "avg_milk" ),
                new CowsKpiItemWrapper(totalCowsYield, "identified_cows"),
                new CowsKpiItemWrapper(totalUnidentifiedYield, "unidentified_cows")
            };
            CowsKpiItemSource = cowsKpiItemSource;
        }
		#endregion
    }
}
