// Stand-in for the maker's framework (Jam.Validation): only the members the product calls.
using System;
using System.Globalization;

namespace Jam.Validation
{
	/// <summary>
	/// Base of the validators of values of type <typeparamref name="T"/>; a value of another type
	/// handed to <see cref="IValidator.Validate(object)"/> is converted first (to a string in the
	/// invariant culture, or by <see cref="Convert.ChangeType(object, Type, IFormatProvider)"/>).
	/// </summary>
	public abstract class ValidatorBase<T> : IValidator<T>
	{
		#region Methods

		/// <summary>
		/// Checks <paramref name="pValue"/>.
		/// </summary>
		public abstract ValidationResult Validate(T pValue);

		/// <summary>
		/// Checks <paramref name="pValue"/> after converting it to <typeparamref name="T"/>; a value that
		/// cannot be converted is invalid.
		/// </summary>
		ValidationResult IValidator.Validate(object pValue)
		{
			if (pValue == null)
				return Validate(default(T));
			if (pValue is T)
				return Validate((T)pValue);
			if (typeof(T) == typeof(string))
				return Validate((T)(object)Convert.ToString(pValue, CultureInfo.InvariantCulture));
			try
			{
				Type lTarget = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
				return Validate((T)Convert.ChangeType(pValue, lTarget, CultureInfo.InvariantCulture));
			}
			catch (Exception ex) when (ex is InvalidCastException || ex is FormatException || ex is OverflowException)
			{
				return new ValidationResult(false, string.Format(CultureInfo.CurrentCulture, ValidationMessages.WrongType, pValue));
			}
		}

		#endregion
	}
}
