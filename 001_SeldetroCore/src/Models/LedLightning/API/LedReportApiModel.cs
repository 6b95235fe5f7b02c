namespace Seldetro.Core.Models.LedLightning.API
{
    /// <summary>
    /// The LED lighting report as the server sends it.
    /// </summary>
    public class LedReportApiModel
    {
    }
}
