namespace Seldetro.Core.Models.System.BizModel
{
    /// <summary>
    /// One line of the About screen's plan list, already translated.
    /// </summary>
    public class ApplicationPlanModel
    {
        public string Plan { get; set; }
    }
}
