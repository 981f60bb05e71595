// Stand-in for the maker's framework, Jam.Forms.ActiveDirectory.ADMailAddressesComboBox: an editable
// combo box of mail addresses that offers the addresses of the directory when the user belongs to
// a domain; without a directory the list stays empty and addresses are typed.
using System;
using System.DirectoryServices;
using Jam.ActiveDirectory;

namespace Jam.Forms.ActiveDirectory
{
	/// <summary>
	/// A combo box for mail addresses, whose list is filled from the directory the first time it opens.
	/// </summary>
	public class ADMailAddressesComboBox : JamComboBox
	{
		#region Fields

		private static readonly log4net.ILog s_log = log4net.LogManager.GetLogger(typeof(ADMailAddressesComboBox));
		private bool m_loaded;

		#endregion

		#region Overrides

		/// <summary>
		/// Fills the list with the directory's mail addresses the first time it opens.
		/// </summary>
		protected override void OnDropDown(EventArgs e)
		{
			if (!m_loaded)
			{
				m_loaded = true;
				this.LoadAddresses();
			}
			base.OnDropDown(e);
		}

		private void LoadAddresses()
		{
			if (!ADUtils.IsUserPartOfDomain)
				return;
			try
			{
				using (DirectorySearcher lSearcher = new DirectorySearcher("(&(objectCategory=person)(mail=*))", new[] { "mail" }))
				{
					lSearcher.SizeLimit = 1000;
					using (SearchResultCollection lResults = lSearcher.FindAll())
					{
						this.BeginUpdate();
						foreach (SearchResult lResult in lResults)
						{
							if (lResult.Properties["mail"].Count > 0)
								this.Items.Add(Convert.ToString(lResult.Properties["mail"][0]));
						}
						this.EndUpdate();
					}
				}
			}
			catch (Exception lException)
			{
				s_log.Debug("The directory's mail addresses could not be read.", lException);
			}
		}

		#endregion
	}
}
