/*
 * Fluent WMI select query over T: Select picks the projected properties and Where adds a filter,
 * and FirstOrDefault or ToList then runs it.
 */
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Cysaren.ServerSentinel.Management
{
    public interface ISelectQuery<T> where T : WmiWrapperBase
    {
        T FirstOrDefault();
        IList<T> ToList();
        ISelectQuery<T> Select(params Expression<System.Func<T, object>>[] pProjections);

        ISelectQuery<T> Where(Expression<System.Func<T, bool>> pExpression);
    }
}
