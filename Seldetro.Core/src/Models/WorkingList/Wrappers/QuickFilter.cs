namespace Seldetro.Core.Models.WorkingList.Wrappers
{
    /// <summary>
    /// A report's quick filter: Code is its translation key and DefaultValue its initial state.
    /// </summary>
    public class QuickFilter
    {
        public string Code { get; set; }

        public bool DefaultValue { get; set; }
    }
}
