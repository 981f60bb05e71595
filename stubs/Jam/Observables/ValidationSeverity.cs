// Stand-in for the maker's framework (Jam.Observables): only the members the product calls.
namespace Jam.Observables
{
	/// <summary>
	/// How serious a failed validation rule is.
	/// </summary>
	public enum ValidationSeverity
	{
		/// <summary>
		/// A hint; the value may stay as it is.
		/// </summary>
		Warning = 1,

		/// <summary>
		/// A questionable value; the default severity of a rule.
		/// </summary>
		Medium = 2,

		/// <summary>
		/// The object cannot be executed (run or tested) with this value.
		/// </summary>
		CannotExecute = 3,

		/// <summary>
		/// The value is wrong; the object must not be accepted with it.
		/// </summary>
		Error = 4,
	}
}
