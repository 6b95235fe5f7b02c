namespace Seldetro.Core.Models.Led
{
    /// <summary>
    /// Enabled state of one scheduled LED task; the task id goes in the route.
    /// </summary>
    public class LedTaskEnabledModel
    {
        public bool IsEnabled { get; set; }
    }
}
