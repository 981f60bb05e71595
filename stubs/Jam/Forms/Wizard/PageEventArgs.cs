// Stand-in for the maker's framework, Jam.Forms.Wizard.PageEventArgs: the arguments of a page's
// CloseFromNext/CloseFromBack events, naming the page the wizard goes to next.
using System;

namespace Jam.Forms.Wizard
{
	/// <summary>
	/// Arguments of <see cref="WizardPage.CloseFromNext"/> and <see cref="WizardPage.CloseFromBack"/>.
	/// </summary>
	public class PageEventArgs : EventArgs
	{
		#region Construction

		/// <summary>
		/// Creates the arguments for a move to <paramref name="pPage"/>.
		/// </summary>
		public PageEventArgs(WizardPage pPage)
		{
			this.Page = pPage;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The page the wizard shows next. A handler sets it to the closing page to stay there, or to
		/// another page of the wizard to go there instead; null goes nowhere.
		/// </summary>
		public WizardPage Page { get; set; }

		#endregion
	}
}
