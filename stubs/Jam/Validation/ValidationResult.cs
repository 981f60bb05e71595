// Stand-in for the maker's framework (Jam.Validation): only the members the product calls.
namespace Jam.Validation
{
	/// <summary>
	/// The outcome of a check: valid, or invalid with a message for the user.
	/// </summary>
	public class ValidationResult
	{
		#region Construction

		/// <summary>
		/// Creates a result without message.
		/// </summary>
		public ValidationResult(bool pIsValid)
			: this(pIsValid, string.Empty)
		{
		}

		/// <summary>
		/// Creates a result with the message <paramref name="pMessage"/>.
		/// </summary>
		public ValidationResult(bool pIsValid, string pMessage)
		{
			IsValid = pIsValid;
			Message = pMessage ?? string.Empty;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets whether the value passed.
		/// </summary>
		public bool IsValid { get; }

		/// <summary>
		/// Gets the message (empty when there is none).
		/// </summary>
		public string Message { get; }

		#endregion

		#region Methods

		/// <inheritdoc />
		public override string ToString()
		{
			return IsValid ? "Valid" : "Invalid: " + Message;
		}

		#endregion
	}
}
