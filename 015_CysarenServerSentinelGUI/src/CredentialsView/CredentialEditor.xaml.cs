/*
 * Code-behind for a WPF window whose layout is defined entirely in its XAML markup.
 */
using Cysaren.ServerSentinel.GUI.Controls;
using Cysaren.ServerSentinel.GUI.Editors;
using System.Windows;
using System.Windows.Controls;

namespace Cysaren.ServerSentinel.GUI.CredentialsView {
	/// <summary>
	/// Interaction logic for CredentialEditor.xaml
	/// </summary>
	public partial class CredentialEditor : Window {
		/// <summary>
		/// InitializeComponent loads the XAML-defined layout; without this call the window would
		/// show no content.
		/// </summary>
		public CredentialEditor() { InitializeComponent(); }
	}
}
