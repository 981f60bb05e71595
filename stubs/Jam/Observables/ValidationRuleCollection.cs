// Stand-in for the maker's framework (Jam.Observables): only the members the product calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Jam.Observables
{
	/// <summary>
	/// The validation rules of the properties of an <see cref="ObservableObject"/>. A rule reads a
	/// property's current value and fails with its message and severity when its predicate is false.
	/// </summary>
	public class ValidationRuleCollection
	{
		#region Fields

		private readonly List<Rule> mRules = new List<Rule>();

		#endregion

		#region Construction

		/// <summary>
		/// Creates an empty rule collection.
		/// </summary>
		internal ValidationRuleCollection()
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the number of rules.
		/// </summary>
		public int Count
		{
			get
			{
				lock (mRules)
					return mRules.Count;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Adds a rule: the property <paramref name="pProperty"/> reads (<c>() =&gt; this.Name</c>) is valid while
		/// <paramref name="pPredicate"/> returns true for its value; otherwise <paramref name="pMessage"/> is reported with <paramref name="pSeverity"/>.
		/// </summary>
		public void Add<T>(Expression<Func<T>> pProperty, Func<T, bool> pPredicate, string pMessage, ValidationSeverity pSeverity = ValidationSeverity.Medium)
		{
			if (pPredicate == null)
				throw new ArgumentNullException(nameof(pPredicate));
			string lName = ObservableObject.GetPropertyName(pProperty);
			Func<T> lGetter = pProperty.Compile();
			lock (mRules)
				mRules.Add(new Rule(lName, () => pPredicate(lGetter()), pMessage, pSeverity));
		}

		/// <summary>
		/// Removes all rules.
		/// </summary>
		public void Clear()
		{
			lock (mRules)
				mRules.Clear();
		}

		/// <summary>
		/// Returns the messages of the failed rules of <paramref name="pPropertyName"/> (of all properties when null),
		/// the most severe first.
		/// </summary>
		public IList<string> Validate(string pPropertyName)
		{
			Rule[] lRules;
			lock (mRules)
				lRules = mRules.Where(i => pPropertyName == null || i.PropertyName == pPropertyName).ToArray();
			return lRules.Where(i => !i.IsValid()).OrderByDescending(i => i.Severity).Select(i => i.Message ?? string.Empty).ToList();
		}

		/// <summary>
		/// Returns the names of the properties that have rules, each once, in the order their first rule was added.
		/// </summary>
		internal IList<string> GetPropertyNames()
		{
			lock (mRules)
				return mRules.Select(i => i.PropertyName).Distinct().ToList();
		}

		/// <summary>
		/// Returns whether every rule of <paramref name="pPropertyName"/> (of all properties when null) passes.
		/// </summary>
		public bool IsValid(string pPropertyName = null)
		{
			return Validate(pPropertyName).Count == 0;
		}

		#endregion

		#region Nested types

		private sealed class Rule
		{
			private readonly Func<bool> mCheck;

			internal Rule(string pPropertyName, Func<bool> pCheck, string pMessage, ValidationSeverity pSeverity)
			{
				PropertyName = pPropertyName;
				mCheck = pCheck;
				Message = pMessage;
				Severity = pSeverity;
			}

			internal string PropertyName { get; }

			internal string Message { get; }

			internal ValidationSeverity Severity { get; }

			internal bool IsValid()
			{
				return mCheck();
			}
		}

		#endregion
	}
}
