// Stand-in for the maker's framework (Jam.Observables): only the members the product calls.
namespace Jam.Observables
{
	/// <summary>
	/// A failed validation rule of a property, as an object reports it through INotifyDataErrorInfo.
	/// </summary>
	public class ValidationError
	{
		/// <summary>
		/// The error of the property <paramref name="pPropertyName"/> with its message and severity.
		/// </summary>
		public ValidationError(string pPropertyName, string pMessage, ValidationSeverity pSeverity)
		{
			PropertyName = pPropertyName;
			Message = pMessage;
			Severity = pSeverity;
		}

		/// <summary>
		/// Gets the name of the property that failed.
		/// </summary>
		public string PropertyName { get; }

		/// <summary>
		/// Gets the message of the failed rule.
		/// </summary>
		public string Message { get; }

		/// <summary>
		/// Gets how serious the error is.
		/// </summary>
		public ValidationSeverity Severity { get; }

		/// <inheritdoc />
		public override string ToString()
		{
			return Message;
		}
	}
}
