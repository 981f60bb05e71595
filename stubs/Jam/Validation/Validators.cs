// Stand-in for the maker's framework (Jam.Validation): only the members the product calls.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Text.RegularExpressions;

namespace Jam.Validation
{
	/// <summary>
	/// Ready-made validators of texts. A validator without "WithEmptyCheck" accepts an empty value;
	/// one with it rejects an empty value. Values that are not texts are checked in their invariant text form.
	/// </summary>
	public static class Validators
	{
		#region Fields

		private static readonly char[] sListSeparators = { ',', ';', ' ', '\t', '\r', '\n' };
		private static readonly Regex sHostnameLabel = new Regex(@"^[A-Za-z0-9_]([A-Za-z0-9_-]{0,61}[A-Za-z0-9_])?$", RegexOptions.CultureInvariant);
		private static readonly Regex sMacAddress = new Regex(@"^([0-9A-Fa-f]{2}[:-]){5}[0-9A-Fa-f]{2}$|^[0-9A-Fa-f]{12}$|^([0-9A-Fa-f]{4}\.){2}[0-9A-Fa-f]{4}$", RegexOptions.CultureInvariant);

		#endregion

		#region Validators

		/// <summary>
		/// Accepts any text that is not null, empty or blank.
		/// </summary>
		public static IValidator<string> StringIsNotNullOrEmptyValidator { get; } = new TextValidator(pValue => true, null, true);

		/// <summary>
		/// Accepts a host name (DNS labels) or an IP address; an empty value too.
		/// </summary>
		public static IValidator<string> HostnameValidator { get; } = new TextValidator(IsHostname, ValidationMessages.Hostname, false);

		/// <summary>
		/// Accepts a host name (DNS labels) or an IP address; not an empty value.
		/// </summary>
		public static IValidator<string> HostnameValidatorWithEmptyCheck { get; } = new TextValidator(IsHostname, ValidationMessages.Hostname, true);

		/// <summary>
		/// Accepts a list of host names or IP addresses, separated by commas, semicolons or blanks; an empty value too.
		/// </summary>
		public static IValidator<string> MultiHostnameValidator { get; } = new TextValidator(pValue => IsList(pValue, IsHostname), ValidationMessages.Hostname, false);

		/// <summary>
		/// Accepts a list of IP addresses, separated by commas, semicolons or blanks; not an empty value.
		/// </summary>
		public static IValidator<string> MultiIPAddressValidatorWithEmptyCheck { get; } = new TextValidator(pValue => IsList(pValue, IPAddressValidator.IsIPAddress), ValidationMessages.IPAddress, true);

		/// <summary>
		/// Accepts a TCP/UDP port number from 1 to 65535.
		/// </summary>
		public static IValidator<string> PortValidator { get; } = new TextValidator(IsPort, ValidationMessages.Port, true);

		/// <summary>
		/// Accepts one e-mail address or a list of them separated by commas or semicolons; an empty value too.
		/// </summary>
		public static IValidator<string> EmailValidator { get; } = new TextValidator(pValue => IsList(pValue, IsEmail, ',', ';'), ValidationMessages.Email, false);

		/// <summary>
		/// Accepts one e-mail address or a list of them separated by commas or semicolons; not an empty value.
		/// </summary>
		public static IValidator<string> EmailValidatorWithEmptyCheck { get; } = new TextValidator(pValue => IsList(pValue, IsEmail, ',', ';'), ValidationMessages.Email, true);

		/// <summary>
		/// Accepts an absolute http or https address; not an empty value.
		/// </summary>
		public static IValidator<string> HttpUrlValidatorWithEmptyCheck { get; } = new TextValidator(IsHttpUrl, ValidationMessages.HttpUrl, true);

		/// <summary>
		/// Accepts a MAC address (six hexadecimal bytes, separated by ':' or '-', or none); not an empty value.
		/// </summary>
		public static IValidator<string> MacAddressValidatorWithEmptyCheck { get; } = new TextValidator(pValue => sMacAddress.IsMatch(pValue), ValidationMessages.MacAddress, true);

		/// <summary>
		/// Accepts a well-formed file path (the file need not exist); not an empty value.
		/// </summary>
		public static IValidator<string> FilePathValidatorWithEmptyCheck { get; } = new TextValidator(pValue => IsPath(pValue, true), ValidationMessages.FilePath, true);

		/// <summary>
		/// Accepts a well-formed folder path (the folder need not exist); an empty value too.
		/// </summary>
		public static IValidator<string> DirectoryPathValidator { get; } = new TextValidator(pValue => IsPath(pValue, false), ValidationMessages.DirectoryPath, false);

		#endregion

		#region Checks

		private static bool IsHostname(string pValue)
		{
			if (IPAddressValidator.IsIPAddress(pValue))
				return true;
			string lValue = pValue.TrimEnd('.');
			if (lValue.Length == 0 || lValue.Length > 253)
				return false;
			// A name made of numbers and dots only must be an IPv4 address, which it is not.
			if (lValue.All(i => char.IsDigit(i) || i == '.'))
				return false;
			return lValue.Split('.').All(i => sHostnameLabel.IsMatch(i));
		}

		private static bool IsPort(string pValue)
		{
			int lPort;
			return int.TryParse(pValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out lPort) && lPort >= 1 && lPort <= 65535;
		}

		private static bool IsEmail(string pValue)
		{
			try
			{
				MailAddress lAddress = new MailAddress(pValue);
				return lAddress.Address == pValue && lAddress.Host.Length > 0 && lAddress.User.Length > 0;
			}
			catch (FormatException)
			{
				return false;
			}
		}

		private static bool IsHttpUrl(string pValue)
		{
			Uri lUri;
			return Uri.TryCreate(pValue, UriKind.Absolute, out lUri)
			       && (lUri.Scheme == Uri.UriSchemeHttp || lUri.Scheme == Uri.UriSchemeHttps)
			       && lUri.Host.Length > 0;
		}

		private static bool IsPath(string pValue, bool pFile)
		{
			if (pValue.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
				return false;
			string lName = Path.GetFileName(pValue.TrimEnd(pFile ? new char[0] : new[] { '\\', '/' }));
			if (pFile && string.IsNullOrEmpty(lName))
				return false;
			if (!string.IsNullOrEmpty(lName) && lName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
				return false;
			try
			{
				Path.GetFullPath(pValue);
				return true;
			}
			catch (Exception ex) when (ex is ArgumentException || ex is NotSupportedException || ex is PathTooLongException || ex is System.Security.SecurityException)
			{
				return false;
			}
		}

		private static bool IsList(string pValue, Func<string, bool> pCheck, params char[] pSeparators)
		{
			string[] lItems = pValue.Split(pSeparators.Length > 0 ? pSeparators : sListSeparators, StringSplitOptions.RemoveEmptyEntries)
				.Select(i => i.Trim()).Where(i => i.Length > 0).ToArray();
			return lItems.Length > 0 && lItems.All(pCheck);
		}

		#endregion

		#region Nested types

		/// <summary>
		/// Checks a trimmed text with a predicate; an empty text is accepted or rejected as configured.
		/// </summary>
		private sealed class TextValidator : ValidatorBase<string>
		{
			private readonly Func<string, bool> mCheck;
			private readonly string mMessage;
			private readonly bool mRejectEmpty;

			internal TextValidator(Func<string, bool> pCheck, string pMessage, bool pRejectEmpty)
			{
				mCheck = pCheck;
				mMessage = pMessage;
				mRejectEmpty = pRejectEmpty;
			}

			public override ValidationResult Validate(string pValue)
			{
				if (string.IsNullOrWhiteSpace(pValue))
					return mRejectEmpty ? new ValidationResult(false, ValidationMessages.NotEmpty) : new ValidationResult(true);
				string lValue = pValue.Trim();
				return mCheck(lValue)
					? new ValidationResult(true)
					: new ValidationResult(false, string.Format(CultureInfo.CurrentCulture, mMessage, lValue));
			}
		}

		#endregion
	}
}
