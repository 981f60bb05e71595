namespace Cysaren.ServerSentinel.Management
{
	// Resources in this namespace is the Properties.Resources class, not the namespace Cysaren.ServerSentinel.Resources.
	using Resources = Cysaren.ServerSentinel.Properties.Resources;

	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using System.Management;
	using System.Reflection;

	/// <summary>
	/// Defines the methods and properties that are used to configure an ASSOCIATORS OF query that follow a trivial query that
	/// retrieves an object based on it's class type or object path.
	/// </summary>
	/// <typeparam name="TClass">
	/// The type that describes the object that is the subject of this query.
	/// </typeparam>
	public class AssociatorsOfQuery<TClass> : BaseQuery, IAssociatorsOfQuery<TClass> where TClass : WmiWrapperBase
	{
		private readonly AssociatorsOfQueryCreator m_Creator;

		internal AssociatorsOfQuery(WmiSession pSession, TClass pInstance) : base(pSession)
		{
			// Each non-generic query owns a single creator, and every With call changes it in
			// place before the query is returned for chaining.
			m_Creator = new AssociatorsOfQueryCreator(pInstance);
		}

		/// <summary>
		/// Configures the query to limit results to class information representing associated classes.  This will 
		/// result in class information being returned as opposed to instance information.
		/// </summary>
		/// <returns>
		/// A reference to the current query.
		/// </returns>
		public IAssociatorsOfQuery<TClass> ClassDefsOnly()
		{
			m_Creator.ClassDefinitionsOnly = true;

			return this;
		}

		/// <summary>
		/// Executes the query and returns a first instance of a type derived from class WmiWrapperBase that satisfies
		/// the specified criteria or a null reference if no such instance exists.
		/// </summary>
		/// <returns>
		/// A reference to a type derived from class WmiWrapperBase.
		/// </returns>
		public GenericWmiWrapper FirstOrDefault()
		{
            // GetCustomAttribute returns null when TClass has no NamespaceAttribute, which makes
            // this line throw NullReferenceException. The namespace comes from the source type and
            // not from any result class.
            String inNameSpace = typeof(TClass).GetCustomAttribute<NamespaceAttribute>().Namespace;
            WqlObjectQuery queryString = m_Creator.CreateQuery();

			// The true flag on this call is what separates it from ToList. Both then take the
			// first item or all items from the sequence that is returned.
			return Session.ExecuteQuery(queryString.QueryString, inNameSpace, true).FirstOrDefault();
		}

		/// <summary>
		/// Executes the query and returns a collection of instances of type derived from class WmiWrapperBase that each satisfy the
		/// specified criteria.
		/// </summary>
		/// <returns>
		/// An IList&lt;GenericWmiWrapper&gt; containing the requested instances.  
		/// </returns>
		public IList<GenericWmiWrapper> ToList()
		{
            String inNameSpace = typeof(TClass).GetCustomAttribute<NamespaceAttribute>().Namespace;
            WqlObjectQuery queryString = m_Creator.CreateQuery();

	        return Session.ExecuteQuery(queryString.QueryString, inNameSpace, false).ToList();
		}

		/// <summary>
		/// Configures the query to use a specified class as the type that connects the source object with the results returned
		/// by this query.
		/// </summary>
		/// <typeparam name="TAssoc">
		/// A type derived from class WmiWrapperBase representing a WMI class.
		/// </typeparam>
		public IAssociatorsOfQuery<TClass> WithAssocClass<TAssoc>()
		{
			// TAssoc has no constraint, so any type is accepted. Only its Name ends up in the
			// query.
			m_Creator.AssociationClassType = typeof(TAssoc);

			return this;
		}

		/// <summary>
		/// Configures the query so that results will only be returned if they are associated with the source object through
		/// an associator class that features a qualifier with the specified name.
		/// </summary>
		/// <param name="pQualifierName">
		/// A String encapsulating the name of the qualifier that must be present on the association class in order for results
		/// to be returned by this query.
		/// </param>
		public IAssociatorsOfQuery<TClass> WithRequiredAssocQualifier(string pQualifierName)
		{
			m_Creator.RequiredAssociationQualifier = pQualifierName;

			return this;
		}

		/// <summary>
		/// Configures the query so that results will only be returned if they are associated with the source object through an
		/// associator class that featurs the specified class as an ancestor and thus inherits a qualifier of the specified name.
		/// </summary>
		/// <param name="pQualifierName">
		/// A String encapsulating the name of the qualifier that must be present on the association class in order for results 
		/// to be returned by this query.
		/// </param>
		public IAssociatorsOfQuery<TClass> WithRequiredQualifier(string pQualifierName)
		{
			m_Creator.RequiredQualifier = pQualifierName;

			return this;
		}
		
		/// <summary>
		/// Configures the query to use the specified class as the type of object that the returned object must
		/// implement in order to be returned by this query.
		/// </summary>
		/// <typeparam name="TResult">
		/// The type derived from class WmiWrapperBase that describes the results that will be returned by this query.
		/// </typeparam>
		public IAssociatorsOfQuery<TClass, TResult> WithResultClass<TResult>() where TResult : WmiWrapperBase
		{
			// The creator is shared rather than copied, so filters already set carry over. Setting
			// ResultClassType in the new query's constructor throws if ClassDefsOnly was already
			// chosen.
			return new AssociatorsOfQuery<TClass, TResult>(Session, m_Creator);
		}

		/// <summary>
		/// Configures the query so that results will only be returned if they participate in associations that feature the specified
		/// role name in the result role position.
		/// </summary>
		/// <param name="pRole">
		/// A String encapsulating the name of the role that returned results must use in order to be returned by this query.
		/// </param>
		public IAssociatorsOfQuery<TClass> WithResultRole(string pRole)
		{
			m_Creator.ResultRole = pRole;

			return this;
		}

		/// <summary>
		/// Configures the query so that results will only be returned if they participate in associations that feature one or both
		/// of the participating objects directly using the specified role.
		/// </summary>
		/// <param name="pRole">
		/// A String encapsulating the name of the role that returned results must use in order to be returned by this query.
		/// </param>
		public IAssociatorsOfQuery<TClass> WithRole(string pRole)
		{
			m_Creator.Role = pRole;

			return this;
		}
	}

	/// <summary>
	/// Defines the methods and properties that are used to configure a query that follows an ASSOCIATORS OF query. 
	/// </summary>
	/// <typeparam name="TClass">
	/// The type that describes the source object from which the ASSOCIATORS OF query operates.
	/// </typeparam>
	/// <typeparam name="TResult">
	/// The type derived from WmiWrapperBase that describes the object returned by this query.
	/// </typeparam>
	public class AssociatorsOfQuery<TClass, TResult> : BaseQuery, IAssociatorsOfQuery<TClass, TResult>
		where TClass : WmiWrapperBase
		where TResult : WmiWrapperBase
	{
		private readonly AssociatorsOfQueryCreator m_Creator;

		internal AssociatorsOfQuery(WmiSession pSession, AssociatorsOfQueryCreator pInstance) : base(pSession)
		{
			m_Creator = pInstance;
			// This assignment goes through the guarded setter and is not reset. Calling
			// WithResultClass twice on the same parent overwrites the result type on the shared
			// creator.
			m_Creator.ResultClassType = typeof(TResult);
		}

		/// <summary>
		/// Executes the query and returns a strongly typed object that represents the first instance in the result set.
		/// </summary>
		/// <returns>
		/// A strongly typed object that represents the first instance in the result set.
		/// </returns>
		public TResult FirstOrDefault()
		{
            WqlObjectQuery queryString = m_Creator.CreateQuery();

			// The typed overload receives the query object itself and no namespace argument.
			return Session.ExecuteQuery<TResult>(queryString, true).FirstOrDefault();
		}

		/// <summary>
		/// Executes the query and returns a strongly typed collection of instances representing the results returned by this query.
		/// </summary>
		/// <returns>
		/// A strongly typed IList collection featuring instances of classes derived from WmiWrapperBase.
		/// </returns>
		public IList<TResult> ToList()
		{
			WqlObjectQuery queryString = m_Creator.CreateQuery();

			return Session.ExecuteQuery<TResult>(queryString, false).ToList();
		}

		/// <summary>
		/// Configures the query to use a specified class as the type that connects the requesting object 
		/// with the objects identified as the associated result.
		/// </summary>
		/// <typeparam name="TAssoc">
		/// The type derived from WmiWrapperBase that describes the association type.
		/// </typeparam>
		public IAssociatorsOfQuery<TClass, TResult> WithAssocClass<TAssoc>()
		{
			m_Creator.AssociationClassType = typeof(TAssoc);

			return this;
		}

		/// <summary>
		/// Configures the query so that results will only be returned if they are associated with the source 
		/// object through an associator class that features a qualifier with the specified name.
		/// </summary>
		/// <param name="pQualifierName">
		/// A String encapsulating the required association qualifier.
		/// </param>
		public IAssociatorsOfQuery<TClass, TResult> WithRequiredAssocQualifier(string pQualifierName)
		{
			m_Creator.RequiredAssociationQualifier = pQualifierName;

			return this;
		}

		/// <summary>
		/// Configures the query so that results will only be returned if they are associated with the source 
		/// object through an associator class that features the specified class as an ancestor and thus inherits 
		/// a qualifier of the specified name.
		/// </summary>
		/// <param name="pQualifierName">
		/// A String encapsulating the required qualifier.
		/// </param>
		public IAssociatorsOfQuery<TClass, TResult> WithRequiredQualifier(string pQualifierName)
		{
			m_Creator.RequiredQualifier = pQualifierName;

			return this;
		}

		/// <summary>
		/// Configures the query so that results will only be returned if they participate in an association
		/// that features the specified role name in the result role position.
		/// </summary>
		/// <param name="pRole">
		/// A String encapsulating the name of the role that must be featured in results objects in order to be
		/// returned by this query.
		/// </param>
		public IAssociatorsOfQuery<TClass, TResult> WithResultRole(string pRole)
		{
			m_Creator.ResultRole = pRole;

			return this;
		}

		/// <summary>
		/// Configures the query so that results will only be returned if they participate in associations that 
		/// feature one or both of the participating objects directly using the specified role.
		/// </summary>
		/// <param name="pRole">
		/// A String encapsulating the name of the role that must be featured in results objects in order to be
		/// returned by this query.
		/// </param>
		public IAssociatorsOfQuery<TClass, TResult> WithRole(string pRole)
		{
			m_Creator.Role = pRole;

			return this;
		}
	}

	/// <summary>
	/// Creates a WqlObjectQuery instance based on the values of specified properties values.
	/// </summary>
	public class AssociatorsOfQueryCreator : BaseQueryCreator
	{
		private const string m_QueryPrefix = "ASSOCIATORS OF {{{0}}}";
		private const string m_PropertyAssignmentExpression = " {0} = {1}";
		private Type m_ResultClassType;
		private bool m_ClassDefinitionsOnly;
		private Type m_AssociationClassType;
		private WmiWrapperBase m_Instance;
		private string m_RequiredAssociationQualifier;
		private string m_RequiredQualifier;
		private string m_ResultRole;
		private string m_Role;

		/// <summary>
		/// Gets or sets a value indicating the type that designates the association class that connects the source instance
		/// featured in this ASSOCIATORS OF query with the results.
		/// </summary>
		public Type AssociationClassType { get { return m_AssociationClassType; } set { m_AssociationClassType = value; } }

		/// <summary>
		/// Gets or sets a value indicating whether only class definitions of associated classes should be returned by 
		/// this query, or if instances of associated classes should be returned instead.
		/// </summary>
		public bool ClassDefinitionsOnly
		{
			get { return m_ClassDefinitionsOnly; }
			set
			{
				// ClassDefsOnly and ResultClass exclude each other. Whichever is set second
				// throws, so the combination can never reach CreateQuery.
				if (m_ResultClassType != null)
				{
					throw new InvalidOperationException(Resources.MsgCantUseClassDefsIfResultClassTypeIsSpecified);
				}

				m_ClassDefinitionsOnly = value;
			}
		}

		/// <summary>
		/// Gets or sets a reference to a strongly typed wrapper instance that represents the source instance of this query.
		/// </summary>
		public WmiWrapperBase Instance { get { return m_Instance; } private set { m_Instance = value; } }

		/// <summary>
		/// Gets or sets a value indicating the name of the qualifier that is required on the association class in order for objects
		/// to be returned by this query.
		/// </summary>
		public string RequiredAssociationQualifier
		{
			get { return m_RequiredAssociationQualifier; }
			set { m_RequiredAssociationQualifier = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating the name of a qualifier that is inherited on the association class in order for objects
		/// to be returned by this query.
		/// </summary>
		public string RequiredQualifier { get { return m_RequiredQualifier; } set { m_RequiredQualifier = value; } }

		/// <summary>
		/// Gets or sets a value indicating the type that describes results that will be returned by this query.
		/// </summary>
		public Type ResultClassType
		{
			get { return m_ResultClassType; }
			set
			{
				// This mirrors the check in ClassDefinitionsOnly. The creator shared by
				// WithResultClass therefore throws here if ClassDefsOnly was already set.
				if (m_ClassDefinitionsOnly)
				{
					throw new InvalidOperationException(Resources.MsgCantUseClassDefsIfResultClassTypeIsSpecified);
				}

				m_ResultClassType = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the name of the role that the result object must occupy in the association.
		/// </summary>
		public string ResultRole { get { return m_ResultRole; } set { m_ResultRole = value; } }

		/// <summary>
		/// Gets or sets a value indicating the role that the source object must occupy in the association.
		/// </summary>
		public string Role { get { return m_Role; } set { m_Role = value; } }

		/// <summary>
		/// Initializes a new instance of the AssociatorsOfQueryCreator class.
		/// </summary>
		/// <param name="pInstance">
		/// A WmiWrapperBase instance that represents the source object.
		/// </param>
		public AssociatorsOfQueryCreator(WmiWrapperBase pInstance)
		{
			Instance = pInstance;
		}

		/// <summary>
		/// Creates a WqlObjectQuery derived from the settings established at instance configuration.
		/// </summary>
		public WqlObjectQuery CreateQuery()
		{
			var queryString = new System.Text.StringBuilder();
			// The doubled braces are literal braces in the format string. The object path ends up
			// inside a single pair, for example ASSOCIATORS OF {Win32_Service.Name='x'}.
			queryString.AppendFormat(CultureInfo.InvariantCulture, m_QueryPrefix, Instance.ObjectPath);

			// WHERE is added only when at least one later clause will be written. This condition
			// has to stay in step with the checks below, or the query would end in a bare WHERE or
			// have clauses without one.
			if (AssociationClassType != null || ClassDefinitionsOnly || !String.IsNullOrEmpty(RequiredAssociationQualifier) ||
				!String.IsNullOrEmpty(RequiredQualifier) || ResultClassType != null || !String.IsNullOrEmpty(ResultRole) ||
				!String.IsNullOrEmpty(Role))
			{
				queryString.Append(" WHERE");
			}

			// Each clause starts with its own leading space and no separator, which matches the
			// space-separated WHERE list of an ASSOCIATORS OF query. An empty or null string
			// filter is left out entirely.
			if (AssociationClassType != null)
			{
				// Only the CLR short type name is used, so the wrapper class names must match the
				// management class names exactly.
				queryString.AppendFormat(m_PropertyAssignmentExpression, "AssocClass", AssociationClassType.Name);
			}

			if (ClassDefinitionsOnly)
			{
				queryString.Append(" ClassDefsOnly");
			}

			if (!String.IsNullOrEmpty(RequiredAssociationQualifier))
			{
				// Qualifier and role strings are written as they are, without quoting or escaping.
				queryString.AppendFormat(m_PropertyAssignmentExpression, "RequiredAssocQualifier", RequiredAssociationQualifier);
			}

			if (!String.IsNullOrEmpty(RequiredQualifier))
			{
				queryString.AppendFormat(m_PropertyAssignmentExpression, "RequiredQualifier", RequiredQualifier);
			}

			if (ResultClassType != null)
			{
				queryString.AppendFormat(m_PropertyAssignmentExpression, "ResultClass", ResultClassType.Name);
			}

			if (!String.IsNullOrEmpty(ResultRole))
			{
				queryString.AppendFormat(m_PropertyAssignmentExpression, "ResultRole", ResultRole);
			}

			if (!String.IsNullOrEmpty(Role))
			{
				queryString.AppendFormat(m_PropertyAssignmentExpression, "Role", Role);
			}

			// This is built fresh on every call, so setters used after one execution change the
			// next query.
			var query = queryString.ToString();

			return new WqlObjectQuery(query);
		}
	}

	/// <summary>
	/// Serves as the base class for instances that provide WQL query creation and execution capabilities.
	/// </summary>
	public abstract class BaseQuery
	{
		private WmiSession m_Session;

		/// <summary>
		/// Gets a reference to the WmiSession instance that created this query instance. 
		/// </summary>
		protected WmiSession Session { get { return m_Session; } private set { m_Session = value; } }

		/// <summary>
		/// Initializes a new instance of type BaseQuery
		/// </summary>
		/// <param name="pSession">
		/// A WmiSession instance that created this instance.  This will be used to execute the query.
		/// </param>
		protected BaseQuery(WmiSession pSession)
		{
			Session = pSession;
		}
	}

	/// <summary>
	/// Creates a WqlObjectQuery instance based on the values of specified properties values.
	/// </summary>
	public abstract class BaseQueryCreator
	{
		/// <summary>
		/// Processes an instance of type extedning Expression using a switch/case statement that returns
		/// a formatted string based on the type and value of the Expression instance.
		/// </summary>
		/// <param name="pExpression">
		/// The specified Expression instance to be converted into a formatted string.
		/// </param>
		/// <param name="pPrefix">
		/// An optional prefix that can by pre-pended to the expression when it is converted to a formatted string.
		/// </param>
		/// <returns>
		/// A formatted String that represents the value of the specified parameter.
		/// </returns>
		protected string ProcessExpression(System.Linq.Expressions.Expression pExpression, string pPrefix = "")
		{
			// Only binary, member, type-test and unary nodes are accepted. Constants, method calls
			// and lambdas fall to the default branch and throw. The default branch calls GetType
			// on its argument, so a null expression throws NullReferenceException there.
			switch (pExpression)
			{
				case System.Linq.Expressions.BinaryExpression binaryExpression:
					return ProcessBinaryExpression(binaryExpression, pPrefix);
				case System.Linq.Expressions.MemberExpression memberExpression:
					return ProcessMemberExpression(memberExpression, pPrefix);
				case System.Linq.Expressions.TypeBinaryExpression typeExpression:
					return ProcessTypeBinaryExpression(typeExpression, pPrefix);
				case System.Linq.Expressions.UnaryExpression unaryExpression:
					return ProcessUnaryExpression(unaryExpression, pPrefix);
				default:
					throw new NotSupportedException(String.Format(CultureInfo.InvariantCulture, Resources.MsgDontKnowHowToProcess, pExpression.GetType().Name));
			}
		}

		private string ProcessBinaryExpression(System.Linq.Expressions.BinaryExpression pExpression, string pPrefix)
		{
			switch (pExpression.NodeType)
			{
				case System.Linq.Expressions.ExpressionType.Equal:
				case System.Linq.Expressions.ExpressionType.NotEqual:
				case System.Linq.Expressions.ExpressionType.GreaterThan:
				case System.Linq.Expressions.ExpressionType.GreaterThanOrEqual:
				case System.Linq.Expressions.ExpressionType.LessThan:
				case System.Linq.Expressions.ExpressionType.LessThanOrEqual:
					// Only the left operand is read as a property and only the right as a value. A
					// comparison written with the constant on the left, such as 5 < x.Size, is
					// read the other way round.
					var wmiFormat = pExpression.Left.FindPropertyName();
					
					var op = pExpression.NodeType.ToWmiOperator();
					
					// ToString is called on whatever FindValue returns, so a null right-hand value
					// throws here and never reaches the query text.
					var value = pExpression.Right.FindValue().ToString();
					// Backslashes are doubled first so the backslashes added later for quotes are
					// not escaped again. For example, a value of a'b\c becomes a\'b\\c. If the
					// order is changed, each quote ends up preceded by two backslashes.
					value = value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"");

					// Every prefix that is not empty goes through FormatFormatPrefix, so an empty
					// string and a null prefix both give the unprefixed form.
					return String.IsNullOrEmpty(pPrefix) ? String.Format(CultureInfo.InvariantCulture, Resources.FormatComparisonExpr, wmiFormat, op, value) :
						String.Format(CultureInfo.InvariantCulture, Resources.FormatFormatPrefix, pPrefix, wmiFormat, op, value);

				case System.Linq.Expressions.ExpressionType.AndAlso:
					// AndAlso and OrElse pass the same prefix down to both sides, so every leaf of
					// a nested condition is built with the same prefix.
					var left = ProcessExpression(pExpression.Left, pPrefix);
					var right = ProcessExpression(pExpression.Right, pPrefix);

					// Both sides are built before they are joined, and either one can throw
					// NotSupportedException for an expression it does not handle. In that case no
					// partial text is returned.
					return String.Format(CultureInfo.InvariantCulture, Resources.FormatAndExpression, left, right);

				case System.Linq.Expressions.ExpressionType.OrElse:
					left = ProcessExpression(pExpression.Left, pPrefix);
					right = ProcessExpression(pExpression.Right, pPrefix);

					return String.Format(CultureInfo.InvariantCulture, Resources.FormatOrExpression, left, right);

				default:
					throw new NotSupportedException(String.Format(CultureInfo.InvariantCulture, Resources.MsgDontKnowHowToHandle, pExpression.NodeType));

			}
		}

		private string ProcessMemberExpression(System.Linq.Expressions.MemberExpression pExpression, string pPrefix)
		{
			// A member on its own counts as a condition only when it is boolean. Any other member
			// type throws, so non-boolean properties have to be used inside a comparison.
			bool isBoolExpression = pExpression.Type == typeof(bool);

			if (!isBoolExpression)
			{
				throw new NotSupportedException(String.Format(CultureInfo.InvariantCulture, Resources.MsgCantProcessMemberPepxressionOfType, pExpression.Type));
			}

			// FindPropertyName is called on the member expression itself, so the query uses the
			// property name and not the expression's value.
			return String.IsNullOrEmpty(pPrefix) ? String.Format(CultureInfo.InvariantCulture, Resources.FormatBooleanExpression, pExpression.FindPropertyName()) : String.Format(CultureInfo.InvariantCulture, Resources.FormatPrefixedBooleanExpression, pPrefix, pExpression.FindPropertyName());
		}

		private string ProcessTypeBinaryExpression(System.Linq.Expressions.TypeBinaryExpression pExpression, string pPrefix)
		{
			switch (pExpression.NodeType)
			{
				case System.Linq.Expressions.ExpressionType.TypeIs:
					// Only the tested property name and the short type name go into the query.
					// Type names that differ only by namespace give the same text.
					var propName = pExpression.Expression.FindPropertyName();

					return String.IsNullOrEmpty(pPrefix) ? String.Format(CultureInfo.InvariantCulture, Resources.FormatIsTypeCompare, propName, pExpression.TypeOperand.Name) : String.Format(CultureInfo.InvariantCulture, Resources.FormatIsTypeExpressionWithPrefix, pPrefix, propName, pExpression.TypeOperand.Name);

				default:
					// The message reports the expression's result type, not its node type.
					throw new NotSupportedException(String.Format(CultureInfo.InvariantCulture, Resources.MsgCantProcessIsTypeLinqExpression, pExpression.Type));
			}
		}

		private string ProcessUnaryExpression(System.Linq.Expressions.UnaryExpression pExpression, string pPrefix)
		{
			switch (pExpression.NodeType)
			{
				case System.Linq.Expressions.ExpressionType.Not:
					// Only a boolean Not is translated. A Not over an integer, which is bitwise,
					// is rejected.
					if (pExpression.Type != typeof(bool))
					{
						throw new NotSupportedException(String.Format(CultureInfo.InvariantCulture, Resources.MsgCantProcessUnaryExpressionOfType, pExpression.Type));
					}
					// The name comes from the unary node itself, not its operand, and the text is
					// joined by concatenation rather than by a format string. The prefix is
					// prepended as given, including when it is empty.
					return pPrefix + pExpression.FindPropertyName() + Resources.FormatNotBooleanExpression;

				default:
					throw new NotSupportedException(String.Format(CultureInfo.InvariantCulture, Resources.MsgDontKnowHowToProcessUnary, pExpression.NodeType));

			}
		}
	}
}
