namespace Cysaren.ServerSentinel
{
	using System;

	using Cysaren.ExtensionMethods;
	using Cysaren.ServerSentinel.Device;
	using Cysaren.ServerSentinel.Properties;

	/// <summary>
	/// A class used to be able to show additional information is combo boxes used in editor dialogs.
	/// </summary>
	public class ClewareComboBoxItem
	{
		/// <summary>
		/// Gets the Cleware device object.
		/// </summary>
		/// <value>The Cleware device object.</value>
		public ClewareDeviceBase Device { get { return _device; } }

		/// <summary>
		/// Initializes a new instance of the <see cref="ClewareComboBoxItem"/> class.
		/// </summary>
		/// <param name="pDevice">The Cleware device object.</param>
		public ClewareComboBoxItem(ClewareDeviceBase pDevice)
		{
			// Keeps the device so a selected item can be mapped back to its Cleware object; the
			// displayed text is separate from it.
			this._device = pDevice;
			// The text is built once here from the serial number, so a later change to the device
			// is not reflected in the list entry.
			this._toString = Properties.Resources.ClewareComboBoxItem_ToString.FormatString(pDevice.SerialNumber);
		}

		/// <summary>
		/// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
		/// </returns>
		public override string ToString()
		{
			return this._toString;
		}

		/// <summary>
		/// The Cleware device object.
		/// </summary>
		private readonly ClewareDeviceBase _device;

		/// <summary>
		/// My ToString string.
		/// </summary>
		private readonly string _toString;
	}
}
