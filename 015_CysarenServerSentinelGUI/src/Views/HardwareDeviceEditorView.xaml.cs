/*
 * A window whose content and behaviour all come from its XAML; the constructor only loads that
 * markup.
 */
using System.Windows;
using System.Windows.Controls;


namespace Cysaren.ServerSentinel.GUI.Views
{
	public partial class HardwareDeviceEditorView : System.Windows.Window
	{
		public HardwareDeviceEditorView()
		{
			this.InitializeComponent();

			return;
		} // HardwareDeviceEditorView() constructor
	} // class HardwareDeviceEditorView
} // namespace Cysaren.ServerSentinel.GUI.Views
