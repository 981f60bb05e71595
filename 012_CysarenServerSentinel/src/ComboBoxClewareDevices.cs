namespace Cysaren.ServerSentinel
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;

	using Cysaren.ServerSentinel.Device;

	using Jam.Forms;

	/// <summary>
	/// A combo box used in editor dialogs to choose one of the configured Cleware devices. The
	/// items are <see cref="ClewareComboBoxItem"/> objects showing the serial number.
	/// </summary>
	public class ComboBoxClewareDevices : JamComboBox
	{
		/// <summary>
		/// Gets or sets the function that lists the devices offered; read again on each
		/// <see cref="UpdateComboBox"/>.
		/// </summary>
		/// <value>The function that lists the devices, or <see langword="null"/> while none is set.</value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Func<IEnumerable<ClewareDeviceBase>> FillFunc { get; set; }

		/// <summary>
		/// Gets the device of the selected item.
		/// </summary>
		/// <value>The selected device, or <see langword="null"/> when nothing is selected.</value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ClewareDeviceBase SelectedDevice
		{
			get
			{
				var item = SelectedItem as ClewareComboBoxItem;
				return item == null ? null : item.Device;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ComboBoxClewareDevices"/> class.
		/// </summary>
		public ComboBoxClewareDevices()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ComboBoxClewareDevices"/> class and adds it
		/// to the container.
		/// </summary>
		/// <param name="pContainer">The container of the editor's components.</param>
		public ComboBoxClewareDevices(IContainer pContainer)
			: this()
		{
			if (pContainer != null)
			{
				pContainer.Add(this);
			}
		}

		/// <summary>
		/// Fills the list anew from <see cref="FillFunc"/>. The device selected before stays
		/// selected if it is still listed; otherwise the first device is selected.
		/// </summary>
		public void UpdateComboBox()
		{
			if (FillFunc == null)
			{
				return;
			}

			var selectedSerialNumber = SelectedDevice == null ? null : SelectedDevice.SerialNumber;
			var devices = (FillFunc() ?? Enumerable.Empty<ClewareDeviceBase>()).Where(d => d != null).ToList();

			BeginUpdate();
			try
			{
				Items.Clear();
				foreach (var device in devices)
				{
					Items.Add(new ClewareComboBoxItem(device));
				}
			}
			finally
			{
				EndUpdate();
			}

			if (selectedSerialNumber.HasValue && SelectSensorBySerial(selectedSerialNumber.Value))
			{
				return;
			}

			if (Items.Count > 0)
			{
				SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Selects the device with the serial number.
		/// </summary>
		/// <param name="pSerialNumber">The serial number of the device to select.</param>
		/// <returns><see langword="true"/> if a listed device has the serial number.</returns>
		public bool SelectSensorBySerial(long pSerialNumber)
		{
			for (var index = 0; index < Items.Count; index++)
			{
				var item = Items[index] as ClewareComboBoxItem;
				if (item != null && item.Device.SerialNumber == pSerialNumber)
				{
					if (SelectedIndex != index)
					{
						SelectedIndex = index;
					}

					return true;
				}
			}

			return false;
		}
	}
}
