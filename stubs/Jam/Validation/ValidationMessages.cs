// Stand-in for the maker's framework (Jam.Validation): the messages of its validators.
namespace Jam.Validation
{
	/// <summary>
	/// The messages the validators give (composite formats where a value is filled in).
	/// </summary>
	internal static class ValidationMessages
	{
		internal const string WrongType = "The value '{0}' has the wrong type.";
		internal const string NotEmpty = "A value is required.";
		internal const string Hostname = "'{0}' is not a valid host name or IP address.";
		internal const string IPAddress = "'{0}' is not a valid IP address.";
		internal const string Port = "'{0}' is not a valid port; enter a number from 1 to 65535.";
		internal const string Email = "'{0}' is not a valid e-mail address.";
		internal const string HttpUrl = "'{0}' is not a valid http or https address.";
		internal const string MacAddress = "'{0}' is not a valid MAC address; enter six hexadecimal bytes, for example 00-1A-2B-3C-4D-5E.";
		internal const string FilePath = "'{0}' is not a valid file path.";
		internal const string DirectoryPath = "'{0}' is not a valid folder path.";
		internal const string NotANumber = "'{0}' is not a number.";
		internal const string Minimum = "The value must be at least {0}.";
		internal const string Maximum = "The value must be at most {0}.";
	}
}
