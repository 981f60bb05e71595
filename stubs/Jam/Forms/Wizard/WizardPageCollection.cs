// Stand-in for the maker's framework: the ordered pages of a Jam.Forms.Wizard.Wizard.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Jam.Forms.Wizard
{
	/// <summary>
	/// The pages of a <see cref="Wizard"/> in the order Next walks through them.
	/// </summary>
	public class WizardPageCollection : Collection<WizardPage>
	{
		#region Fields

		private readonly Wizard m_wizard;

		#endregion

		#region Construction

		internal WizardPageCollection(Wizard pWizard)
		{
			m_wizard = pWizard;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Appends <paramref name="pPages"/> in their order.
		/// </summary>
		public void AddRange(IEnumerable<WizardPage> pPages)
		{
			foreach (WizardPage lPage in pPages)
				this.Add(lPage);
		}

		/// <inheritdoc/>
		protected override void InsertItem(int pIndex, WizardPage pItem)
		{
			base.InsertItem(pIndex, pItem);
			m_wizard.OnPagesChanged();
		}

		/// <inheritdoc/>
		protected override void RemoveItem(int pIndex)
		{
			base.RemoveItem(pIndex);
			m_wizard.OnPagesChanged();
		}

		/// <inheritdoc/>
		protected override void SetItem(int pIndex, WizardPage pItem)
		{
			base.SetItem(pIndex, pItem);
			m_wizard.OnPagesChanged();
		}

		/// <inheritdoc/>
		protected override void ClearItems()
		{
			base.ClearItems();
			m_wizard.OnPagesChanged();
		}

		#endregion
	}
}
