using System.Collections;
using System.Linq;
using System.Reflection;

namespace Seldetro.Core.Infra.ExtensionMethods
{
    public static class ListExtensions
    {
        /// <summary>
        /// Unlike GetType where the generic type is 'IList' or 'ObservableCollection'
        /// We want to extract the actual item type (e.g. string)
        /// </summary>
        public static System.Type GetInternalType(this IList lst)
        {
            var type = lst.GetType()
                .GetInterfaces()
                .Where(i => i.GetTypeInfo().IsGenericType && i.GenericTypeArguments.Length == 1)
                .FirstOrDefault(i => i.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IEnumerable<>));

            if (type?.GenericTypeArguments != null && type.GenericTypeArguments.Length > 0)
            {
                return type.GenericTypeArguments[0];
            }

            if (lst.Count > 0)
            {
                return lst[0].GetType();
            }

            return null;
        }
    }
}
