// Replacement of MvvmCross's Android platform (binding: event plumbing for target bindings), written from Seldetro's callers.
using System;
using System.Linq;
using System.Linq.Expressions;

namespace MvvmCross.Binding.Bindings.Target
{
    internal static class MvxEventHandlers
    {
        /// <summary>
        /// A delegate of any void event-handler type that ignores its arguments and runs the action.
        /// </summary>
        public static Delegate Create(Type delegateType, Action action)
        {
            var parameters = delegateType.GetMethod("Invoke").GetParameters()
                                         .Select(p => Expression.Parameter(p.ParameterType, p.Name))
                                         .ToArray();
            return Expression.Lambda(delegateType, Expression.Invoke(Expression.Constant(action)), parameters).Compile();
        }
    }
}
