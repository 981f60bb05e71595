// Stand-in for the maker's framework (Jam.Observables): only the members the product calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace Jam.Observables
{
	/// <summary>
	/// Base of view models: keeps property values in a store, raises PropertyChanging and
	/// PropertyChanged for them, and reports the failed rules of <see cref="ValidationRules"/>
	/// through <see cref="IDataErrorInfo"/>.
	/// </summary>
	public abstract class ObservableObject : INotifyPropertyChanged, INotifyPropertyChanging, IDataErrorInfo
	{
		#region Fields

		private static readonly Lazy<bool> cIsInDesignMode = new Lazy<bool>(() =>
			LicenseManager.UsageMode == LicenseUsageMode.Designtime ||
			new[] { "devenv", "XDesProc", "Blend" }.Contains(System.Diagnostics.Process.GetCurrentProcess().ProcessName, StringComparer.OrdinalIgnoreCase));

		private readonly Dictionary<string, object> mValues = new Dictionary<string, object>(StringComparer.Ordinal);
		private readonly ValidationRuleCollection mValidationRules;

		#endregion

		#region Construction

		/// <summary>
		/// Initializes the object with an empty store and no rules.
		/// </summary>
		protected ObservableObject()
		{
			mValidationRules = new ValidationRuleCollection();
		}

		#endregion

		#region Events

		/// <inheritdoc />
		public event PropertyChangedEventHandler PropertyChanged;

		/// <inheritdoc />
		public event PropertyChangingEventHandler PropertyChanging;

		#endregion

		#region Properties

		/// <summary>
		/// Gets the validation rules of the object's properties.
		/// </summary>
		protected ValidationRuleCollection ValidationRules
		{
			get { return mValidationRules; }
		}

		/// <summary>
		/// Gets whether the object is made by a designer (Visual Studio, Blend) rather than by the
		/// running program; view models then skip their data sources.
		/// </summary>
		public bool IsInDesignMode
		{
			get { return cIsInDesignMode.Value; }
		}

		/// <summary>
		/// Gets the messages of all failed rules, one per line; empty when every rule passes.
		/// </summary>
		string IDataErrorInfo.Error
		{
			get { return string.Join(Environment.NewLine, mValidationRules.Validate(null).Where(i => !string.IsNullOrEmpty(i))); }
		}

		/// <summary>
		/// Gets the message of the most severe failed rule of the property <paramref name="pPropertyName"/>, or an empty string.
		/// </summary>
		string IDataErrorInfo.this[string pPropertyName]
		{
			get { return mValidationRules.Validate(pPropertyName).FirstOrDefault() ?? string.Empty; }
		}

		#endregion

		#region Value store

		/// <summary>
		/// Returns the stored value of the property <paramref name="pPropertyName"/> (the calling property when omitted),
		/// or the default of <typeparamref name="T"/> when none was set.
		/// </summary>
		protected T GetValue<T>([CallerMemberName] string pPropertyName = null)
		{
			object lValue;
			lock (mValues)
			{
				if (pPropertyName == null || !mValues.TryGetValue(pPropertyName, out lValue))
					return default(T);
			}
			return lValue is T ? (T)lValue : default(T);
		}

		/// <summary>
		/// Returns the stored value of the property <paramref name="pProperty"/> names (<c>() =&gt; this.Name</c>).
		/// </summary>
		protected T GetValue<T>(Expression<Func<T>> pProperty)
		{
			return GetValue<T>(GetPropertyName(pProperty));
		}

		/// <summary>
		/// Stores <paramref name="pValue"/> for the property <paramref name="pPropertyName"/> (the calling property when omitted);
		/// when the value differs, PropertyChanging is raised before and PropertyChanged after.
		/// </summary>
		/// <returns>Whether the value changed.</returns>
		protected bool SetValue<T>(T pValue, [CallerMemberName] string pPropertyName = null)
		{
			if (pPropertyName == null)
				throw new ArgumentNullException(nameof(pPropertyName));
			lock (mValues)
			{
				object lOld;
				object lCurrent = mValues.TryGetValue(pPropertyName, out lOld) ? lOld : default(T);
				if (Equals(lCurrent, pValue))
					return false;
			}
			OnPropertyChanging(pPropertyName);
			lock (mValues)
				mValues[pPropertyName] = pValue;
			OnPropertyChanged(pPropertyName);
			return true;
		}

		/// <summary>
		/// Stores <paramref name="pValue"/> for the property <paramref name="pProperty"/> names (<c>() =&gt; this.Name</c>),
		/// as <see cref="SetValue{T}(T, string)"/> does.
		/// </summary>
		protected bool SetValue<T>(Expression<Func<T>> pProperty, T pValue)
		{
			return SetValue(pValue, GetPropertyName(pProperty));
		}

		#endregion

		#region Validation

		/// <summary>
		/// Validates every property that has rules again: raises PropertyChanged for each of them, so that
		/// bound views read their <see cref="IDataErrorInfo"/> messages anew.
		/// </summary>
		protected void ValidateAllProperties()
		{
			foreach (string lPropertyName in mValidationRules.GetPropertyNames())
				OnPropertyChanged(lPropertyName);
		}

		#endregion

		#region Notification

		/// <summary>
		/// Raises PropertyChanged for <paramref name="pPropertyName"/> (the calling property when omitted).
		/// </summary>
		protected virtual void OnPropertyChanged([CallerMemberName] string pPropertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(pPropertyName));
		}

		/// <summary>
		/// Raises PropertyChanged for the property <paramref name="pProperty"/> names (<c>() =&gt; this.Name</c>).
		/// </summary>
		protected void OnPropertyChanged<T>(Expression<Func<T>> pProperty)
		{
			OnPropertyChanged(GetPropertyName(pProperty));
		}

		/// <summary>
		/// Raises PropertyChanged for the property <paramref name="pProperty"/> names, which changed from
		/// <paramref name="pOldValue"/> to <paramref name="pNewValue"/>.
		/// </summary>
		protected void OnPropertyChanged<T>(Expression<Func<T>> pProperty, T pOldValue, T pNewValue)
		{
			if (!Equals(pOldValue, pNewValue))
				OnPropertyChanged(GetPropertyName(pProperty));
		}

		/// <summary>
		/// Raises PropertyChanged with an empty property name: bound views read every property anew.
		/// </summary>
		public void OnAllPropertiesChanged()
		{
			OnPropertyChanged(string.Empty);
		}

		/// <summary>
		/// Raises PropertyChanging for <paramref name="pPropertyName"/> (the calling property when omitted).
		/// </summary>
		protected virtual void OnPropertyChanging([CallerMemberName] string pPropertyName = null)
		{
			PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(pPropertyName));
		}

		/// <summary>
		/// Raises PropertyChanging for the property <paramref name="pProperty"/> names (<c>() =&gt; this.Name</c>).
		/// </summary>
		protected void OnPropertyChanging<T>(Expression<Func<T>> pProperty)
		{
			OnPropertyChanging(GetPropertyName(pProperty));
		}

		/// <summary>
		/// Returns the name of the property <paramref name="pProperty"/> reads.
		/// </summary>
		/// <exception cref="ArgumentException">The expression reads no property or field.</exception>
		internal static string GetPropertyName(LambdaExpression pProperty)
		{
			if (pProperty == null)
				throw new ArgumentNullException(nameof(pProperty));
			Expression lBody = pProperty.Body;
			while (lBody is UnaryExpression lUnary && (lUnary.NodeType == ExpressionType.Convert || lUnary.NodeType == ExpressionType.ConvertChecked))
				lBody = lUnary.Operand;
			MemberExpression lMember = lBody as MemberExpression;
			if (lMember == null)
				throw new ArgumentException("The expression " + pProperty + " does not read a property.", nameof(pProperty));
			return lMember.Member.Name;
		}

		#endregion
	}
}
