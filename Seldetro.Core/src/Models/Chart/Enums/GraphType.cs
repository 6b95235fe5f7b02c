/*
 * Chart kinds with explicit numbers. Despite [Flags], most values are codes rather than single
 * bits, and ExpectedCalving (20) is declared after 23.
 */
using System;


namespace Seldetro.Core.Models.Chart.Enums
{
    [Flags]
    public enum GraphType
    {
        None = 0,
        ReproductionGraph = 1,
        HealthGraph = 2,
        ShiftMilkGraph = 3,
        /// <summary>
        /// The binary literals are 11 to 15. Since 3 = 1|2 and 11 = 8|2|1, HasFlag(HealthGraph) is
        /// true for both of these members.
        /// </summary>
        RoutineActivity = 0b00001011,
        RoutineRumination = 0b00001100,
        RoutineHeatStress = 0b00001101,
        RoutineRuminationConsistency = 0b00001110,
        DailyHeatStress = 0b00001111,
        BranchHeatStressGraph = 8,
        BranchConsistencyGraph = 9,
        FinishingHealthGraph = 21,
        FinishingGroupConsistencyGraph = 22,
        FinishingGroupDailyHeatStressGraph = 23,
        ExpectedCalving = 20,
        ActivityAlertShiftMilk = 24,
        MilkingAlertShiftMilk = 25,
        PredictiveCircleMilking = 26
    }
}
