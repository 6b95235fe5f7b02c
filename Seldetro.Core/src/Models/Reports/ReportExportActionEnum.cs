/*
 * Report export actions, numbered implicitly from zero, with Export as the default value.
 */
namespace Seldetro.Core.Models.Reports
{
    public enum ReportExportActionEnum
    {
        Export,

        Print,

        ShowPastReport,

        AddAnimalToList
    }
}
