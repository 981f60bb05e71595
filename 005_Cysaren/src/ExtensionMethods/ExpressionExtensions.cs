using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Cysaren.ExtensionMethods
{
    /// <summary>
    /// Reads the property a selector lambda (x => x.Property) names.
    /// </summary>
    public static class ExpressionExtensions
    {
        public static PropertyInfo GetPropertyInfo(this LambdaExpression pExpression)
        {
            if (pExpression == null) throw new ArgumentNullException(nameof(pExpression));

            // Looking through conversions matters: a selector that returns a value type as object
            // has the body Convert(x.Property), which FindMember unwraps. A selector naming a
            // field or method yields null here and throws below.
            var lMember = FindMember(pExpression.Body) as PropertyInfo;
            if (lMember == null)
                throw new ArgumentException(string.Format(System.Globalization.CultureInfo.InvariantCulture, "'{0}' does not select a property.", pExpression), nameof(pExpression));

            return lMember;
        }

        /// <summary>
        /// Throws like GetPropertyInfo when the selector does not read a property.
        /// </summary>
        public static string GetPropertyName(this LambdaExpression pExpression)
        {
            return pExpression.GetPropertyInfo().Name;
        }

        /// <summary>
        /// Name of the member the expression reads, looking through conversions; null when it
        /// reads none.
        /// </summary>
        public static string FindPropertyName(this Expression pExpression)
        {
            return FindMember(pExpression)?.Name;
        }

        /// <summary>
        /// Nested lambdas and unary nodes such as Convert are unwrapped recursively. Any other
        /// node, such as a method call or a constant, gives null.
        /// </summary>
        private static MemberInfo FindMember(Expression pExpression)
        {
            switch (pExpression)
            {
                case LambdaExpression lambda:
                    return FindMember(lambda.Body);
                case UnaryExpression unary:
                    return FindMember(unary.Operand);
                case MemberExpression member:
                    return member.Member;
                default:
                    return null;
            }
        }
    }
}
