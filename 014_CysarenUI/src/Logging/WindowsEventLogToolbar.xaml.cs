using System.Windows;
using System.Windows.Controls;
using System.ComponentModel.Design;
using System.ServiceProcess;
using System.Timers;
using Microsoft.Win32;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit;

namespace Cysaren.UI.Logging
{
	/// <summary>
	/// WindowsEventLogToolbar is a WPF Toolbar control for the Windows event log that includes an
	/// auto-refresh toggle button.
	/// </summary>
	public partial class WindowsEventLogToolbar : ToolBar
	{
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="WindowsEventLogToolbar" /> class.
		/// </summary>
		public WindowsEventLogToolbar()
		{
			// InitializeComponent loads the markup and creates AutoRefreshButton, so the button
			// field is null until this call returns and must not be touched before it.
			this.InitializeComponent();
		}
		#endregion Constructors
	}
}
