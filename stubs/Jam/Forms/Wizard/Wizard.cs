// Stand-in for the maker's framework, Jam.Forms.Wizard.Wizard: a control that shows one WizardPage
// at a time with Back, Next and Cancel buttons, raising the pages' Close/Show events as it moves.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Jam.Forms.Wizard
{
	/// <summary>
	/// Shows the <see cref="Pages"/> one at a time. Next raises CloseFromNext on the current page and
	/// ShowFromNext on the page it names; Back does the same with CloseFromBack/ShowFromBack. Next on
	/// the last page or on a finish page closes the form with <see cref="DialogResult.OK"/>; Cancel
	/// closes it with <see cref="DialogResult.Cancel"/>.
	/// </summary>
	public class Wizard : UserControl
	{
		#region Constants

		private const string cBackText = "< &Back";
		private const string cNextText = "&Next >";
		private const string cFinishText = "&Finish";
		private const string cCancelText = "Cancel";

		#endregion

		#region Fields

		private readonly WizardPageCollection m_pages;
		private readonly Panel m_buttonPanel;
		private readonly Button m_backButton;
		private readonly Button m_nextButton;
		private readonly Button m_cancelButton;
		private WizardPage m_activePage;
		private bool m_backEnabled = true;

		#endregion

		#region Construction

		/// <summary>
		/// Creates a wizard without pages, filling its parent.
		/// </summary>
		public Wizard()
		{
			m_pages = new WizardPageCollection(this);

			m_buttonPanel = new Panel { Dock = DockStyle.Bottom, Height = 48 };
			Label lLine = new Label { Dock = DockStyle.Top, Height = 2, BorderStyle = BorderStyle.Fixed3D };
			m_cancelButton = new Button { Text = cCancelText, Size = new Size(75, 23), Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
			m_nextButton = new Button { Text = cNextText, Size = new Size(75, 23), Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
			m_backButton = new Button { Text = cBackText, Size = new Size(75, 23), Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
			m_backButton.Click += (pSender, pArgs) => this.Back();
			m_nextButton.Click += (pSender, pArgs) => this.Next();
			m_cancelButton.Click += (pSender, pArgs) => this.Cancel();
			m_buttonPanel.Controls.Add(lLine);
			m_buttonPanel.Controls.Add(m_backButton);
			m_buttonPanel.Controls.Add(m_nextButton);
			m_buttonPanel.Controls.Add(m_cancelButton);
			m_buttonPanel.Resize += (pSender, pArgs) => this.LayoutButtons();

			this.Controls.Add(m_buttonPanel);
			this.Dock = DockStyle.Fill;
			this.LayoutButtons();
		}

		#endregion

		#region Properties

		/// <summary>
		/// The pages in the order Next walks through them.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public WizardPageCollection Pages
		{
			get { return m_pages; }
		}

		/// <summary>
		/// The page shown now; null while the wizard has no pages.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public WizardPage ActivePage
		{
			get { return m_activePage; }
		}

		/// <summary>
		/// Whether the Back button may be used (it is off on the first page in any case).
		/// </summary>
		[DefaultValue(true)]
		public bool BackEnabled
		{
			get { return m_backEnabled; }
			set
			{
				m_backEnabled = value;
				this.UpdateButtons();
			}
		}

		/// <summary>
		/// Whether the Next (or Finish) button may be used.
		/// </summary>
		[DefaultValue(true)]
		public bool NextEnabled
		{
			get { return m_nextButton.Enabled; }
			set { m_nextButton.Enabled = value; }
		}

		/// <summary>
		/// Whether the Cancel button may be used.
		/// </summary>
		[DefaultValue(true)]
		public bool CancelEnabled
		{
			get { return m_cancelButton.Enabled; }
			set { m_cancelButton.Enabled = value; }
		}

		#endregion

		#region Page flow

		/// <summary>
		/// Leaves the current page forward: raises its CloseFromNext with the following page, then
		/// shows the page the handlers left in <see cref="PageEventArgs.Page"/> and raises its
		/// ShowFromNext. A handler that sets the current page stays there; on the last page or a
		/// finish page the wizard finishes.
		/// </summary>
		public void Next()
		{
			WizardPage lCurrent = m_activePage;
			if (lCurrent == null)
				return;
			int lIndex = m_pages.IndexOf(lCurrent);
			bool lFinishes = lCurrent.IsFinishPage || lIndex + 1 >= m_pages.Count;
			PageEventArgs lArgs = new PageEventArgs(lFinishes ? null : m_pages[lIndex + 1]);
			lCurrent.OnCloseFromNext(lArgs);
			if (lArgs.Page == lCurrent || m_activePage != lCurrent)
				return;
			if (lArgs.Page == null)
			{
				if (lFinishes)
					this.CloseForm(DialogResult.OK);
				return;
			}
			this.ActivatePage(lArgs.Page);
			lArgs.Page.OnShowFromNext(this);
		}

		/// <summary>
		/// Leaves the current page backward: raises its CloseFromBack with the preceding page, then
		/// shows the page the handlers left in <see cref="PageEventArgs.Page"/> and raises its
		/// ShowFromBack. Nothing happens on the first page.
		/// </summary>
		public void Back()
		{
			WizardPage lCurrent = m_activePage;
			if (lCurrent == null)
				return;
			int lIndex = m_pages.IndexOf(lCurrent);
			if (lIndex <= 0)
				return;
			PageEventArgs lArgs = new PageEventArgs(m_pages[lIndex - 1]);
			lCurrent.OnCloseFromBack(lArgs);
			if (lArgs.Page == null || lArgs.Page == lCurrent || m_activePage != lCurrent)
				return;
			this.ActivatePage(lArgs.Page);
			lArgs.Page.OnShowFromBack(this);
		}

		/// <summary>
		/// Closes the form of the wizard with <see cref="DialogResult.Cancel"/>.
		/// </summary>
		public void Cancel()
		{
			this.CloseForm(DialogResult.Cancel);
		}

		/// <summary>
		/// Called by <see cref="Pages"/> when it changes: shows the first page if the active one is gone.
		/// </summary>
		internal void OnPagesChanged()
		{
			if (m_activePage == null || !m_pages.Contains(m_activePage))
				this.ActivatePage(m_pages.Count > 0 ? m_pages[0] : null);
			else
				this.UpdateButtons();
		}

		private void ActivatePage(WizardPage pPage)
		{
			if (pPage != null && pPage.Parent != this)
				this.Controls.Add(pPage);
			m_activePage = pPage;
			foreach (Control lControl in this.Controls)
			{
				if (lControl is WizardPage lPage)
					lPage.Visible = lPage == pPage;
			}
			if (pPage != null)
				pPage.BringToFront();
			this.UpdateButtons();
		}

		private void CloseForm(DialogResult pResult)
		{
			Form lForm = this.FindForm();
			if (lForm == null)
				return;
			lForm.DialogResult = pResult;
			lForm.Close();
		}

		#endregion

		#region Layout

		/// <summary>
		/// Keeps the button bar at the back of the z-order so it is docked first, below the pages, and
		/// hides a page added that is not the active one.
		/// </summary>
		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			if (e.Control == m_buttonPanel)
				return;
			m_buttonPanel.SendToBack();
			if (e.Control is WizardPage lPage && m_activePage != null)
				lPage.Visible = lPage == m_activePage;
		}

		private void UpdateButtons()
		{
			int lIndex = m_activePage == null ? -1 : m_pages.IndexOf(m_activePage);
			m_backButton.Enabled = m_backEnabled && lIndex > 0;
			bool lFinishes = m_activePage != null && (m_activePage.IsFinishPage || lIndex + 1 >= m_pages.Count);
			m_nextButton.Text = lFinishes ? cFinishText : cNextText;
		}

		private void LayoutButtons()
		{
			int lTop = (m_buttonPanel.Height - m_nextButton.Height) / 2 + 1;
			m_cancelButton.Location = new Point(m_buttonPanel.Width - m_cancelButton.Width - 12, lTop);
			m_nextButton.Location = new Point(m_cancelButton.Left - m_nextButton.Width - 12, lTop);
			m_backButton.Location = new Point(m_nextButton.Left - m_backButton.Width, lTop);
		}

		#endregion
	}
}
