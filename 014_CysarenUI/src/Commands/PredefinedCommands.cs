/*
 * Exposes application-wide commands as static properties, all built once in the static
 * constructor. They shut down the application, show a serial dialog (enabled only while its
 * provider reports it is available), check for updates, and open a language-specific download
 * page.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Cysaren.ExtensionMethods;
using Jam.Security;
using Cysaren.UI.Properties;
using Core = Jam.Properties.Resources;

namespace Cysaren.UI.Commands
{
	public static class PredefinedCommands
	{
		private const string c_UrlDownloadResources = "https://vendor.example/customers/downloads.php?language={0}";
		
		private static readonly ICommand s_cmdApplicationShutdown;
		private static readonly ICommand s_cmdNyakiriUnlock;
		private static readonly ICommand s_cmdCheckForUpdate;
		private static readonly ICommand s_cmdExtendMaintenance;
		
		public static ICommand ApplicationShutdownCommand => PredefinedCommands.s_cmdApplicationShutdown;
		public static ICommand ChangeLicenseKeyCommand => PredefinedCommands.s_cmdNyakiriUnlock;
		public static ICommand CheckForUpdateCommand => PredefinedCommands.s_cmdCheckForUpdate;
		public static ICommand ExtendMaintenanceCommand => PredefinedCommands.s_cmdExtendMaintenance;
		
		static PredefinedCommands()
		{
			PredefinedCommands.s_cmdApplicationShutdown = new DelegateCommand( o => Application.Current.Shutdown() );
			PredefinedCommands.s_cmdNyakiriUnlock = new DelegateCommand( o => { Armadillo.Instance.QuerySerialDialog(); },
			                                                             o => Armadillo.Instance.IsAvailable() );
			// Receives whatever main window exists when the class is first used.
			PredefinedCommands.s_cmdCheckForUpdate = new CheckForUpdateManager(Application.Current.MainWindow);
			
			var p_cmdVisitDownloadPage = new DelegateCommand( o =>
			{
				// Inserts the two-letter language code from the UI resources into the page
				// address.
				string url = c_UrlDownloadResources.FormatStringInv(Resources.TwoLetterIsoCode);
				try
				{
					Jam.IO.Files.Exec("open", url, true);
				}
				catch (Win32Exception)
				{
					MessageBox.Show(Core.AboutDialog_OpenBrowserError, String.Empty);
					Clipboard.SetText(url);
				}
			} );
			// The maintenance-extension command is this download-page command.
			PredefinedCommands.s_cmdExtendMaintenance = p_cmdVisitDownloadPage;
		}
	}
}
