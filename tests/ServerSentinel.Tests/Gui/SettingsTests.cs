using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceProcess;
using System.Windows.Forms;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.GUI;
using Cysaren.ServerSentinel.GUI.Configuration;
using Cysaren.ServerSentinel.Net;
using Cysaren.UI.ServiceProcess;
using Jam.Security;
using ServerSentinel.Tests.Service;
using Xunit;
using MainWindowSettings = Cysaren.ServerSentinel.GUI.GuiSettings;

namespace ServerSentinel.Tests.Gui
{
	/// <summary>
	/// The GUI's settings (G7), its service start and stop (G8) and its evaluation dialog (G12): the WinForms
	/// dialogs as the GUI opens them, under Xvfb as the README's test command runs. The settings, WatchConfig and
	/// the service manager's folder are one per process.
	/// </summary>
	[Collection("WatchConfig")]
	public class SettingsTests
	{
		/// <summary>
		/// The main window's model as far as the dialogs use it (its GUI settings): its constructor builds the
		/// WPF page models, whose types need PresentationCore, which Mono lacks.
		/// </summary>
		private static MainWindowModel NewMainWindowModel()
		{
			var lModel = (MainWindowModel)FormatterServices.GetUninitializedObject(typeof(MainWindowModel));
			typeof(MainWindowModel).GetField("mSettings", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(lModel, MainWindowSettings.Default);
			return lModel;
		}

		private static T Find<T>(Control pParent, string pName) where T : Control
		{
			return pParent.Controls.Find(pName, true).OfType<T>().Single();
		}

		/// <summary>
		/// Runs pShow, which shows a modal dialog, and runs pDrive on the dialog once it is shown (the tick after
		/// it became visible, when its Shown handlers have run).
		/// </summary>
		private static void Drive<T>(Action pShow, Action<T> pDrive) where T : Form
		{
			Exception lError = null;
			bool lSeen = false;
			using (var lTimer = new System.Windows.Forms.Timer { Interval = 100 })
			{
				lTimer.Tick += (pSender, pArgs) =>
				{
					T lForm = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
					if (lForm == null || !(lSeen = !lSeen))
						return;
					lTimer.Stop();
					try
					{
						pDrive(lForm);
					}
					catch (Exception lEx)
					{
						lError = lEx;
						lForm.Close();
					}
				};
				lTimer.Start();
				pShow();
			}
			if (lError != null)
				throw new InvalidOperationException("Driving the dialog failed.", lError);
		}

		/// <summary>The settings dialog as MainWindowModel.Settings_Executed opens it (there owned by the WPF main window).</summary>
		private static DialogResult ShowSettings(Action<ApplicationSettingsForm> pDrive)
		{
			using (var lForm = new ApplicationSettingsForm(NewMainWindowModel()))
			{
				Drive(() => lForm.ShowDialog(), pDrive);
				return lForm.DialogResult;
			}
		}

		[Fact]
		public void G7_SettingsDialogSavesTheMailSettingsAndShowsThemWhenReopened()
		{
			WatchConfig lConfig = ServiceTests.CreateDatabase(out string lFolder);
			var lCredential = new Credential { DisplayName = "smtp", Username = "ssmail" };
			lConfig.CredentialRepository.Add(lCredential);
			string lServer = Settings.Template.SmtpServer;
			long? lCredentialId = Settings.Template.SmtpCredentialId;
			try
			{
				// The E-mail tab (MailSettingsControl): the user enters the SMTP server and picks the stored credential
				// in the credential selector (after its hidden placeholder, an empty entry); OK saves the settings.
				Assert.Equal(DialogResult.OK, ShowSettings(pForm =>
				{
					var lMail = Find<MailSettingsControl>(pForm, "mailSettingsControl");
					lMail.Server = "smtp.example";
					lMail.Credential = lCredential;
					pForm.AcceptButton.PerformClick();
				}));
				Settings.Template.Reload();
				Assert.Equal("smtp.example", Settings.Template.SmtpServer);

				// Reopened, the dialog shows what was stored.
				Assert.Equal(DialogResult.OK, ShowSettings(pForm =>
				{
					var lMail = Find<MailSettingsControl>(pForm, "mailSettingsControl");
					Assert.Equal("smtp.example", lMail.Server);
					Assert.Equal(lCredential.Guid, lMail.Credential?.Guid);
					pForm.AcceptButton.PerformClick();
				}));
			}
			finally
			{
				Settings.Template.SmtpServer = lServer;
				Settings.Template.SmtpCredentialId = lCredentialId;
				Settings.Template.Save();
			}
		}

		[Fact]
		public void G7_MailDialogsCancelKeepsTheStoredRecipients()
		{
			ServiceTests.CreateDatabase(out string lFolder);
			string lRecipients = Settings.Template.EmailRecipients;
			try
			{
				Settings.Template.EmailRecipients = "admin@example.org";
				Settings.Template.Save();
				// The first-run mail dialog (DefaultConfiguration.CreateDefaultConfiguration), left by Cancel.
				using (var lForm = new MailSettingsForm())
					Drive<MailSettingsForm>(() => lForm.ShowDialog(), pForm => pForm.CancelButton.PerformClick());
				Settings.Template.Reload();
				Assert.Equal("admin@example.org", Settings.Template.EmailRecipients);
			}
			finally
			{
				Settings.Template.EmailRecipients = lRecipients;
				Settings.Template.Save();
			}
		}

		[Fact]
		public void G7_AdvancedSettingsAndTheRibbonsUnitsAreSavedToTheirFiles()
		{
			int lInterval = Settings.Gui.General.ThreadInterval;
			ByteUnit lSizeUnit = MainWindowSettings.Default.SizeUnit;
			TimeUnit lTimeUnit = MainWindowSettings.Default.TimeUnit;
			int lNewInterval = lInterval == 7000 ? 8000 : 7000;
			try
			{
				// The advanced settings dialog opens through its ShowSettings (nothing in the built GUI calls it):
				// its Refresh tab holds how often the GUI reads the database.
				Drive<AdvancedSettingsForm>(() => AdvancedSettingsForm.ShowSettings(null), pForm =>
				{
					Find<NumericUpDown>(pForm, "numericUpDownGuiDbRefresh").Value = lNewInterval;
					Find<Button>(pForm, "buttonOK").PerformClick();
				});
				Settings.Gui.Reload();
				Assert.Equal(lNewInterval, Settings.Gui.General.ThreadInterval);

				// The ribbon's units are the main window model's, kept in the main window's settings file.
				MainWindowModel lModel = NewMainWindowModel();
				lModel.SizeUnit = lSizeUnit == ByteUnit.MegaByte ? ByteUnit.GigaByte : ByteUnit.MegaByte;
				lModel.TimeUnit = lTimeUnit == TimeUnit.Seconds ? TimeUnit.Minutes : TimeUnit.Seconds;
				var lStored = new MainWindowSettings();
				Assert.Equal(lModel.SizeUnit, lStored.SizeUnit);
				Assert.Equal(lModel.TimeUnit, lStored.TimeUnit);
			}
			finally
			{
				Settings.Gui.General.ThreadInterval = lInterval;
				Settings.Gui.Save();
				MainWindowSettings.Default.SizeUnit = lSizeUnit;
				MainWindowSettings.Default.TimeUnit = lTimeUnit;
				MainWindowSettings.Default.Save();
			}
		}

		[Fact]
		public void G8_GuiStartsAndStopsTheServiceThroughTheServiceManager()
		{
			// The service-manager stand-in (Jam.ServiceProcess) keeps its registrations in a folder of the test's own.
			string lServices = Path.Combine(Path.GetTempPath(), "services-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("JAM_SERVICES_DIR", lServices);
			int lPid = 0;
			// As MainWindowModel's field makes it; the main window binds its service commands to it.
			var lService = new ServiceControllerViewModel(ApplicationSettings.ServiceController);
			try
			{
				// A service that is not installed cannot be started.
				Assert.False(lService.IsInstalled);
				Assert.False(lService.StartCommand.CanExecute(null));

				Assert.Equal(0, ServiceTests.RunServiceExe("-install"));
				lService.Refresh();
				Assert.Equal(ServiceControllerStatus.Stopped, lService.Status);

				lService.StartCommand.Execute(null);
				ServiceTests.WaitFor(() => lService.Status == ServiceControllerStatus.Running, "the started service");
				lPid = ServiceTests.StartedServicePid(lServices);

				lService.StopCommand.Execute(null);
				ServiceTests.WaitFor(() => lService.Status == ServiceControllerStatus.Stopped, "the stopped service");
				Assert.Throws<ArgumentException>(() => Process.GetProcessById(lPid));
			}
			finally
			{
				lService.Dispose();
				ServiceTests.RunServiceExe("-uninstall");
				Environment.SetEnvironmentVariable("JAM_SERVICES_DIR", null);
				// A service the test failed to stop does not outlive it.
				try
				{
					if (lPid > 0)
						Process.GetProcessById(lPid).Kill();
				}
				catch (ArgumentException)
				{
				}
			}
		}

		[Fact]
		public void G12_EvaluationExpiredIsShownWhenTheTrialHasRunOut()
		{
			// The trial stays in force: no licence key is ever valid, so the trial stands and the WPF start
			// (App.CheckLicense, which does not run here) ends the GUI before its main window.
			Assert.False(Armadillo.Instance.IsValidKeyInstalled());
			Assert.NotNull(Jam.Trial.Instance);

			// The test begins behind the trial by its own call: it shows the dialog as the GUI did once the trial
			// had run out (the older main window after EvaluationHelper.Expired; no handler of the WPF GUI shows it).
			EvaluationExpired.ResetInstance(true);
			using (Form lForm = EvaluationExpired.Instance)
			{
				lForm.Show();
				Application.DoEvents();
				Assert.Contains(Jam.Utils.AssemblyHelper.Company, Find<Label>(lForm, "labelDaysExpired").Text);
				Assert.Equal(ApplicationSettings.ApplicationUrl, Find<LinkLabel>(lForm, "linkLabel1").Text);

				Find<Button>(lForm, "button1").PerformClick();
				Assert.False(lForm.Visible);
			}
		}
	}
}
