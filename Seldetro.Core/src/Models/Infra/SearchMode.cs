/*
 * Lists two search matching modes; Contains is first and so is zero and the default.
 */
namespace Seldetro.Core.Models.Infra
{
    public enum SearchMode
    {
        Contains,

        StartWith
    }
}
