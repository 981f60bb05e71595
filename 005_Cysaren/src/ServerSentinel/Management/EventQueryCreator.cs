using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;
using System.Management;

namespace Cysaren.ServerSentinel.Management
{
    /// <summary>
    /// Builds the WQL event query of an <see cref="EventQuery{TEvent}"/>: SELECT * FROM the event
    /// class, with an optional polling interval (WITHIN) and conditions joined with AND.
    /// </summary>
    public class EventQueryCreator<TEvent> : BaseQueryCreator where TEvent : WmiWrapperEventBase
    {
        private readonly List<string> m_Conditions = new List<string>();

        /// <summary>
        /// Polling interval in seconds, or null for none.
        /// </summary>
        public int? WithinInterval { get; set; }

        /// <summary>
        /// Adds a condition on the properties of the event itself.
        /// </summary>
        public void AddCondition(Expression<Func<TEvent, bool>> pExpression)
        {
            if (pExpression == null) throw new ArgumentNullException(nameof(pExpression));

            m_Conditions.Add(ProcessExpression(pExpression.Body));
        }

        /// <summary>
        /// Adds a condition on an embedded object of the event (e.g. TargetInstance): the object
        /// must be of the WMI class named like TTarget and satisfy the target expression.
        /// </summary>
        public void AddCondition<TTarget>(Expression<Func<TEvent, object>> pEventPropertyExpression, Expression<Func<TTarget, bool>> pTargetPropertyExpression)
        {
            if (pEventPropertyExpression == null) throw new ArgumentNullException(nameof(pEventPropertyExpression));
            if (pTargetPropertyExpression == null) throw new ArgumentNullException(nameof(pTargetPropertyExpression));

            var property = pEventPropertyExpression.FindPropertyName();
            m_Conditions.Add(string.Format(CultureInfo.InvariantCulture, Properties.Resources.FormatIsTypeCompare, property, typeof(TTarget).Name));
            m_Conditions.Add(ProcessExpression(pTargetPropertyExpression.Body, property));
        }

        public WqlEventQuery CreateQuery()
        {
            var query = new System.Text.StringBuilder();
            query.AppendFormat(CultureInfo.InvariantCulture, "SELECT * FROM {0}", typeof(TEvent).Name);
            if (WithinInterval.HasValue)
                query.AppendFormat(CultureInfo.InvariantCulture, " WITHIN {0}", WithinInterval.Value);
            if (m_Conditions.Count > 0)
            {
                var condition = m_Conditions[0];
                for (int i = 1; i < m_Conditions.Count; i++)
                    condition = string.Format(CultureInfo.InvariantCulture, Properties.Resources.FormatAndExpression, condition, m_Conditions[i]);
                query.Append(" WHERE ").Append(condition);
            }
            return new WqlEventQuery(query.ToString());
        }
    }
}
