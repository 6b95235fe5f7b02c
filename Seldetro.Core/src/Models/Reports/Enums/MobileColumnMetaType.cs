/*
 * Meta types for mobile report columns, numbered implicitly from zero, so ReportKey is the
 * default.
 */
namespace Seldetro.Core.Models.Reports.Enums
{
    public enum MobileColumnMetaType
    {
        ReportKey,

        Badge,

        ReportMinorKey,

        LactationStatus,

        Trend,

        Percent,

        Duration,

        Image
    }
}
