/*
 * Adds the items one at a time, so one change notification is raised per item; a null item
 * sequence is ignored.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Seldetro.Core.Infra.ExtensionMethods
{
    public static class ObservableCollectionExtensions
    {
        public static void AddRange<T>(this ObservableCollection<T> current, IEnumerable<T> items)
        {
            items?.ForEach(current.Add);
        }
    }
}
