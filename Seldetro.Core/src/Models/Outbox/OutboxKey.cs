/*
 * Keys for outbox entries; members are numbered implicitly from zero in the order listed, so
 * inserting or reordering members changes their numeric values.
 */
namespace Seldetro.Core.Models.Outbox
{
    public enum OutboxKey
    {
        SireList,

        Search,

        RfIdTags,
        ReportsBrowse,
        ShiftUpdated,
        LedOperationActiviation,
        PremiumTrialStarts,
        HealthGraphSetup,
        ReproductionGraphSetup,
        DailyHeatStressGraphSetup,
        HeatStressGraphSetup,
    }
}
