using System.ComponentModel;

namespace Seldetro.Core.Models.Chart.Enums
{
    /// <summary>
    /// Null is zero and the default. Inserting a member before others shifts every later numeric
    /// value.
    /// </summary>
    [DefaultValue(Null)]
    public enum SeriesNames
    {
        Null,
        X,
        HeatTrend,
        DailyEating,
        RawRumination,
        RawEating,
        CurrentActivity,
        AverageActivity,
        STDActivityUpper,
        STDActivityLower,
        AverageRumination,
        STDRuminationUpper,
        STDRuminationLower,
        VariabilityOfDailyRumination,
        RawSuckling,
        HealthThreshold,
        FinishingHealthIndex,
        Events,
        Bred,
        Pregnant,
        ActivityChange,
        RuminationChange,
        Rumination24Hours,
        MilkChangePercentage,
        ConductivityChange,
        DailyRumination,
        YoungStockHealthIndex,
        HealthIndexThreshold,
        ActivityTrend,
        DailyHeavyBreathing,
        HourlyRumination,
        HourlySuckling,
        CurrentRumination,
        CurrentEating,
        CurrentPanting,
        AverageDailyEating,
        AverageDailyPanting,
        AverageDailyRumination,
        GroupRoutineRuminationCalculation,
        GroupRoutineAverageRuminationCalculation,
        GroupRoutineSTDLowerRuminationCalculation,
        GroupRoutineSTDUpperRuminationCalculation,
        GroupRoutineActivityCalculation,
        GroupRoutineAverageActivityCalculation,
        GroupRoutineSTDLowerActivityCalculation,
        GroupRoutineSTDUpperActivityCalculation,
        AverageDailyRuminationByDailySummaryCalculation,
        GroupRuminationVariabilityByDailySummaryCalculation,
        ExpectedCalvingsCowsCalculation,
        ExpectedCalvingsHeifersCalculation,
        ExpectedDryOffsCalculation,
        DifferenceExpectedCalvingsAndDryOffsCalculation,
        // Sorting reports
        Shift1,
        Shift2,
        Shift3,
        Shift4,
        Shift5,
        Shift6,
        Shift7,
        Shift8,
        Shift9,
        Shift10
    }
}
