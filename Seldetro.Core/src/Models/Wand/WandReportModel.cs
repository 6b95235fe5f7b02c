namespace Seldetro.Core.Models.Wand
{
    /// <summary>
    /// A working-list report that a scanned animal appears in.
    /// </summary>
    public class WandReportModel
    {
    }
}
