/*
 * Fluent WMI event subscription for TEvent. Where and Within shape the query, Start begins passing
 * each event to pOnEvent and failures to pOnError, and Stop ends delivery. Every call returns the
 * query for chaining, and IDisposable lets a using block release it.
 */
using System;
using System.Linq.Expressions;

namespace Cysaren.ServerSentinel.Management
{
    public interface IEventQuery<TEvent> : IDisposable where TEvent : WmiWrapperEventBase
    {
        IEventQuery<TEvent> Start(Action<WmiWrapperBase> pOnEvent, Action<Exception> pOnError);
        IEventQuery<TEvent> Stop();
        IEventQuery<TEvent> Where(Expression<Func<TEvent, bool>> pExpression);
        IEventQuery<TEvent> Where<TTarget>(Expression<Func<TEvent, object>> pEventPropertyExpression, Expression<Func<TTarget, bool>> pTargetPropertyExpression);
        IEventQuery<TEvent> Within(int pInterval);
    }
}
