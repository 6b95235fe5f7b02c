/*
 * Logger contract extended with adding and removing tag filters by string.
 */
using Seldetro.Core.Interfaces;

namespace Seldetro.Core.IProviders
{
    public interface IBugfenderProvider : ILogger
    {
        void AddTagFilter(string filter);

        void RemoveTagFilter(string filter);
    }
}
