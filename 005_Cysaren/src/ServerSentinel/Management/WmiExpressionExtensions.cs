using System;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;

namespace Cysaren.ServerSentinel.Management
{
    /// <summary>
    /// Reads property names and values out of the LINQ expressions that the WQL query creators
    /// translate.
    /// </summary>
    internal static class WmiExpressionExtensions
    {
        /// <summary>
        /// Name of the wrapper property the expression reads, looking through lambdas and
        /// conversions (e.g. x => (object)x.State gives "State").
        /// </summary>
        public static string FindPropertyName(this Expression pExpression)
        {
            switch (pExpression)
            {
                case LambdaExpression lambda:
                    return lambda.Body.FindPropertyName();
                case UnaryExpression unary:
                    return unary.Operand.FindPropertyName();
                case MemberExpression member when member.Member is PropertyInfo || member.Member is FieldInfo:
                    return member.Member.Name;
                default:
                    throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "No property found in expression '{0}'.", pExpression));
            }
        }

        /// <summary>
        /// Value of an expression that does not depend on the lambda parameter (a constant or a
        /// captured variable); enum values give their number.
        /// </summary>
        public static object FindValue(this Expression pExpression)
        {
            object value;
            var constant = pExpression as ConstantExpression;
            if (constant != null)
                value = constant.Value;
            else
                value = Expression.Lambda(pExpression).Compile().DynamicInvoke();

            if (value != null && value.GetType().IsEnum)
                value = Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()), CultureInfo.InvariantCulture);

            if (value is bool)
                value = (bool)value ? "TRUE" : "FALSE";

            return value;
        }

        /// <summary>
        /// The WQL comparison operator of a comparison node.
        /// </summary>
        public static string ToWmiOperator(this ExpressionType pNodeType)
        {
            switch (pNodeType)
            {
                case ExpressionType.Equal:
                    return "=";
                case ExpressionType.NotEqual:
                    return "<>";
                case ExpressionType.GreaterThan:
                    return ">";
                case ExpressionType.GreaterThanOrEqual:
                    return ">=";
                case ExpressionType.LessThan:
                    return "<";
                case ExpressionType.LessThanOrEqual:
                    return "<=";
                default:
                    throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "No WQL operator for {0}.", pNodeType));
            }
        }
    }
}
