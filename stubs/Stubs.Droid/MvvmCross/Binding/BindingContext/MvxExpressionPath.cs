// Replacement of MvvmCross's Android platform (binding: lambda to binding path: vm => vm.A.B, vm => vm.Texts["k"], casts skipped), written from Seldetro's callers.
using System;
using System.Linq;
using System.Linq.Expressions;

namespace MvvmCross.Binding.BindingContext
{
    internal static class MvxExpressionPath
    {
        public static Expression Unwrap(Expression expression)
        {
            while (expression is UnaryExpression unary
                   && (unary.NodeType == ExpressionType.Convert || unary.NodeType == ExpressionType.ConvertChecked || unary.NodeType == ExpressionType.TypeAs))
                expression = unary.Operand;

            return expression;
        }

        public static string ToPath(Expression expression)
        {
            expression = Unwrap(expression);
            switch (expression)
            {
                case ParameterExpression _:
                    return string.Empty;
                case MemberExpression member when member.Expression != null:
                    return Combine(ToPath(member.Expression), member.Member.Name);
                case MethodCallExpression call when call.Method.Name == "get_Item" && call.Object != null && call.Arguments.Count == 1:
                    return ToPath(call.Object) + "[" + Evaluate(call.Arguments[0]) + "]";
                case BinaryExpression index when index.NodeType == ExpressionType.ArrayIndex:
                    return ToPath(index.Left) + "[" + Evaluate(index.Right) + "]";
                default:
                    throw new ArgumentException("Binding path expressions may only hold properties and indexers: " + expression);
            }
        }

        private static string Combine(string left, string right)
        {
            return left.Length == 0 ? right : left + "." + right;
        }

        private static object Evaluate(Expression expression)
        {
            return expression is ConstantExpression constant
                ? constant.Value
                : Expression.Lambda(expression, Enumerable.Empty<ParameterExpression>()).Compile().DynamicInvoke();
        }
    }
}
