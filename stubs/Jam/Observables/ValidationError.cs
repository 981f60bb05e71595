// Stand-in for the maker's framework (Jam.Observables): only the members the product calls.
namespace Jam.Observables
{
	/// <summary>
	/// A failed validation rule of a property, as an object reports it through INotifyDataErrorInfo.
	/// </summary>
	public class ValidationError
	{
		/// <summary>
		/// An error of the given severity.
		/// </summary>
		public ValidationError(ValidationSeverity pSeverity)
		{
			Severity = pSeverity;
		}

		/// <summary>
		/// Gets how serious the error is.
		/// </summary>
		public ValidationSeverity Severity { get; }
	}
}
