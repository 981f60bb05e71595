using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Management;

namespace Cysaren.ServerSentinel.Management
{
    /// <summary>
    /// A WQL SELECT on the WMI class of T, built fluently: Select limits the properties read,
    /// Where adds conditions (joined with AND); FirstOrDefault and ToList run it.
    /// </summary>
    public class SelectQuery<T> : BaseQuery, ISelectQuery<T> where T : WmiWrapperBase
    {
        private readonly SelectQueryCreator<T> m_Creator = new SelectQueryCreator<T>();

        internal SelectQuery(WmiSession pSession) : base(pSession)
        {
        }

        public T FirstOrDefault()
        {
            // Null when nothing matches.
            return Session.ExecuteQuery<T>(m_Creator.CreateQuery(), true).FirstOrDefault();
        }

        public IList<T> ToList()
        {
            return Session.ExecuteQuery<T>(m_Creator.CreateQuery(), false).ToList();
        }

        /// <summary>
        /// Calls add up: each Select adds properties and drops duplicates. With none selected, *
        /// reads all properties, and unselected ones read as null on the wrapper.
        /// </summary>
        public ISelectQuery<T> Select(params Expression<Func<T, object>>[] pProjections)
        {
            if (pProjections == null) throw new ArgumentNullException(nameof(pProjections));

            foreach (var projection in pProjections)
                m_Creator.AddProjection(projection);
            // Returns this same query, not a copy, so all chained calls build one query.
            return this;
        }

        /// <summary>
        /// Each Where adds a condition, joined to the earlier ones with AND.
        /// </summary>
        public ISelectQuery<T> Where(Expression<Func<T, bool>> pExpression)
        {
            if (pExpression == null) throw new ArgumentNullException(nameof(pExpression));

            m_Creator.AddCondition(pExpression);
            return this;
        }
    }

    /// <summary>
    /// Builds the text of a WQL SELECT on the WMI class named like T.
    /// </summary>
    public class SelectQueryCreator<T> : BaseQueryCreator where T : WmiWrapperBase
    {
        private readonly List<string> m_Properties = new List<string>();
        private readonly List<string> m_Conditions = new List<string>();

        public void AddProjection(Expression<Func<T, object>> pProjection)
        {
            var name = pProjection.FindPropertyName();
            // Keeps the first occurrence, so each property appears once, in the order first
            // selected.
            if (!m_Properties.Contains(name)) m_Properties.Add(name);
        }

        public void AddCondition(Expression<Func<T, bool>> pExpression)
        {
            m_Conditions.Add(ProcessExpression(pExpression.Body));
        }

        public WqlObjectQuery CreateQuery()
        {
            var query = new System.Text.StringBuilder();
            // e.g. projections Name and State on a wrapper named Win32_Service give SELECT Name,
            // State FROM Win32_Service. The type name must equal the WMI class name.
            query.AppendFormat(CultureInfo.InvariantCulture, "SELECT {0} FROM {1}",
                               m_Properties.Count == 0 ? "*" : string.Join(", ", m_Properties),
                               typeof(T).Name);
            if (m_Conditions.Count > 0)
            {
                var condition = m_Conditions[0];
                // Folded from the left, as in EventQueryCreator: A, B, C becomes AND of (AND of A
                // and B) and C.
                for (int i = 1; i < m_Conditions.Count; i++)
                    condition = string.Format(CultureInfo.InvariantCulture, Properties.Resources.FormatAndExpression, condition, m_Conditions[i]);
                query.Append(" WHERE ").Append(condition);
            }
            return new WqlObjectQuery(query.ToString());
        }
    }
}
