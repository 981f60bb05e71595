// Stand-in for the licence protection the product was wrapped in (Jam.Security.Armadillo). The
// protection is present, and no key is ever valid: every licence check of the product stays in force.
using System.Windows.Forms;

namespace Jam.Security
{
	/// <summary>
	/// The licence protection of the running program. It is always available and accepts no key.
	/// </summary>
	public sealed class Armadillo
	{
		private static readonly Armadillo cInstance = new Armadillo();

		private Armadillo()
		{
		}

		/// <summary>
		/// The protection of this process.
		/// </summary>
		public static Armadillo Instance
		{
			get { return cInstance; }
		}

		/// <summary>
		/// Whether the protection is present: always true, so that the product's checks run.
		/// </summary>
		public bool IsAvailable()
		{
			return IsAvailable(true);
		}

		/// <summary>
		/// Whether the protection is present: always true, so that the product's checks run.
		/// </summary>
		/// <param name="pShowError">Whether a missing protection would be reported to the user.</param>
		public bool IsAvailable(bool pShowError)
		{
			return true;
		}

		/// <summary>
		/// Whether a valid licence key is installed: never.
		/// </summary>
		public bool IsValidKeyInstalled()
		{
			return false;
		}

		/// <summary>
		/// Whether the installed key is a known stolen one: false, as no key is installed.
		/// </summary>
		public bool UsingStolenKey()
		{
			return false;
		}

		/// <summary>
		/// Whether the key dialog is open: <see cref="QuerySerialDialog"/> shows a modal message, so never afterwards.
		/// </summary>
		public bool IsDialogOpen()
		{
			return false;
		}

		/// <summary>
		/// The user name of the installed key: empty, as no key is installed.
		/// </summary>
		public string EmbeddedUserIDAsString()
		{
			return string.Empty;
		}

		/// <summary>
		/// Asks for a licence key. This protection accepts none: it tells the user so.
		/// </summary>
		/// <returns>Whether a valid key was installed: never.</returns>
		public bool QuerySerialDialog()
		{
			MessageBox.Show("No licence key can be installed: this build's licence protection accepts no key.",
				JamUtilsCore.CoreObject.Product, MessageBoxButtons.OK, MessageBoxIcon.Information);
			return false;
		}
	}
}
