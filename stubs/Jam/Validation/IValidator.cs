// Stand-in for the maker's framework (Jam.Validation): only the members the product calls.
namespace Jam.Validation
{
	/// <summary>
	/// Checks a value.
	/// </summary>
	public interface IValidator
	{
		/// <summary>
		/// Checks <paramref name="pValue"/>.
		/// </summary>
		ValidationResult Validate(object pValue);
	}

	/// <summary>
	/// Checks a value of type <typeparamref name="T"/>.
	/// </summary>
	public interface IValidator<in T> : IValidator
	{
		/// <summary>
		/// Checks <paramref name="pValue"/>.
		/// </summary>
		ValidationResult Validate(T pValue);
	}
}
