/*
 * WinForms helpers that ask the user to confirm deletions with Yes/No message boxes, and open help
 * content, either a help file at a topic or a file launched through the shell, with a not-found
 * message when the file is missing.
 */
using System.IO;
using System.Windows.Forms;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Properties;

namespace Cysaren.ServerSentinel.GUI
{
	// Resources in this namespace is the Properties.Resources class, not the namespace Cysaren.ServerSentinel.Resources.
	using Resources = Cysaren.ServerSentinel.Properties.Resources;

	public static class StaticUtils
	{
		public static DialogResult DialogDeleteSensorData()
		{
			DialogResult dialogResult = MessageBox.Show(Resources.AreYouSureYouWantToDeleteSelectedTestResults, Resources.ConfirmDeletionCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			return dialogResult;
		}

		/// <summary>
		/// Four values fill the confirmation text: the condition's name, its description and two
		/// empty strings; a null pCondition throws before any box is shown.
		/// </summary>
		public static DialogResult DialogDeleteCondition(Condition pCondition)
		{
			return MessageBox.Show(Resources.AreYouSureYouWantToDeleteTheCondition.FormatString(new object[]
			{
				pCondition.Name,
				pCondition.Description,
				string.Empty,
				string.Empty
			}), Resources.ConfirmDeletionCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
		}

		public static void ShowHelp(Control pParent, string pHelpFile, string pURL)
		{
			string applicationPath = RegistrySettings.ApplicationPath;
			// Without a registered application path, the help file is looked up relative to the
			// current working directory.
			if (applicationPath == null)
			{
				applicationPath = ".";
			}
			string text = applicationPath;
			string text3 = Path.Combine(text, pHelpFile);
			if (File.Exists(text3))
			{
				Help.ShowHelp(pParent, text3, pURL);
				return;
			}
			MessageBox.Show(Resources.ExpectedTheHelpFileNotExists, Resources.HelpFileNotFound, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

		public static void ShowHelp(Control pParent, string pHelpUrl)
		{
			// Text after the first '#' is the topic, so "guide.chm#intro.htm" opens guide.chm at
			// intro.htm through the other overload; any further '#' parts are dropped.
			if (pHelpUrl.Contains("#"))
			{
				string[] array = pHelpUrl.Split(new string[]
				{
					"#"
				}, System.StringSplitOptions.None);
				StaticUtils.ShowHelp(pParent, array[0], array[1]);
				return;
			}
			// Without '#', the path is checked as given, not combined with the application path,
			// and is opened by the shell's default handler.
			if (File.Exists(pHelpUrl))
			{
				System.Diagnostics.Process.Start(pHelpUrl);
				return;
			}
			MessageBox.Show(Resources.ExpectedTheHelpFileNotExists, Resources.HelpFileNotFound, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}
	}
}
