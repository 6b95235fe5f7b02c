namespace Seldetro.Core.Models.Infra.Interface
{
    /// <summary>
    /// Marks a row of the reports browser: a report entry or a category teaser.
    /// </summary>
    public interface ITemplate
    {
    }
}
