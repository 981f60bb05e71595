// Stand-in for the maker's framework (Jam.Validation): only the members the product calls.
using System.Globalization;
using System.Net;

namespace Jam.Validation
{
	/// <summary>
	/// Accepts an IPv4 address in dotted form (four numbers) or an IPv6 address.
	/// </summary>
	public class IPAddressValidator : ValidatorBase<string>
	{
		#region Methods

		/// <inheritdoc />
		public override ValidationResult Validate(string pValue)
		{
			return IsIPAddress(pValue)
				? new ValidationResult(true)
				: new ValidationResult(false, string.Format(CultureInfo.CurrentCulture, ValidationMessages.IPAddress, pValue));
		}

		/// <summary>
		/// Returns whether <paramref name="pValue"/> is an IPv4 address in dotted form or an IPv6 address.
		/// </summary>
		internal static bool IsIPAddress(string pValue)
		{
			if (string.IsNullOrWhiteSpace(pValue))
				return false;
			string lValue = pValue.Trim();
			IPAddress lAddress;
			if (!IPAddress.TryParse(lValue, out lAddress))
				return false;
			// IPAddress.TryParse also takes "1" or "1.2"; an IPv4 address must have four parts.
			return lAddress.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork || lValue.Split('.').Length == 4;
		}

		#endregion
	}
}
