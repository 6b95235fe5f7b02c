namespace Seldetro.Core.Models.SortingGate
{
    /// <summary>
    /// Why an animal was sorted; MainReason is a report name or "Manual".
    /// </summary>
    public class SortingReasonModel
    {
        public string MainReason { get; set; }
    }
}
