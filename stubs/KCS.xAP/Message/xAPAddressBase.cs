// Stand-in for KCS.xAP.Framework.Message.xAPAddressBase (KCS.xAP is not served): an xAP address
// "vendor.device.instance[:subaddress]" as found in the source= and target= header keys.
namespace KCS.xAP.Framework.Message
{
	/// <summary>
	/// An xAP address: "vendor.device.instance", optionally followed by ":subaddress".
	/// </summary>
	public class xAPAddressBase
	{
		#region Constructor

		public xAPAddressBase(string pValue)
		{
			Value = (pValue ?? string.Empty).Trim();
		}

		#endregion

		#region Properties

		/// <summary>
		/// The whole address as written in the message.
		/// </summary>
		public string Value { get; private set; }

		/// <summary>
		/// The "vendor.device.instance" part, without the subaddress.
		/// </summary>
		public string VendorDeviceInstance
		{
			get
			{
				var colon = Value.IndexOf(':');
				return colon < 0 ? Value : Value.Substring(0, colon);
			}
		}

		/// <summary>
		/// The part after ':' or an empty string.
		/// </summary>
		public string SubAddress
		{
			get
			{
				var colon = Value.IndexOf(':');
				return colon < 0 ? string.Empty : Value.Substring(colon + 1);
			}
		}

		#endregion

		public override string ToString()
		{
			return Value;
		}
	}
}
