// Stand-in for the maker's framework, Jam.Forms.Wizard.WizardPage: one page of a Wizard, with a
// header and the Show/Close events the Wizard raises as the user moves with Next and Back.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Jam.Forms.Wizard
{
	/// <summary>
	/// A page of a <see cref="Wizard"/>. The page's Text is the header title.
	/// </summary>
	public class WizardPage : Panel
	{
		#region Fields

		private readonly WizardPageHeader m_header;

		#endregion

		#region Construction

		/// <summary>
		/// Creates an empty page that fills its wizard above the buttons.
		/// </summary>
		public WizardPage()
		{
			m_header = new WizardPageHeader();
			this.Controls.Add(m_header);
			this.Dock = DockStyle.Fill;
		}

		#endregion

		#region Events

		/// <summary>
		/// Raised when the page is shown by a move forward (Next).
		/// </summary>
		public event EventHandler ShowFromNext;

		/// <summary>
		/// Raised when the page is shown by a move back (Back).
		/// </summary>
		public event EventHandler ShowFromBack;

		/// <summary>
		/// Raised before the page is left by Next; <see cref="PageEventArgs.Page"/> names the next page
		/// and may be changed (set it to this page to stay).
		/// </summary>
		public event EventHandler<PageEventArgs> CloseFromNext;

		/// <summary>
		/// Raised before the page is left by Back; <see cref="PageEventArgs.Page"/> names the previous
		/// page and may be changed (set it to this page to stay).
		/// </summary>
		public event EventHandler<PageEventArgs> CloseFromBack;

		#endregion

		#region Properties

		/// <summary>
		/// The header band of the page (image, title, description).
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public WizardPageHeader Header
		{
			get { return m_header; }
		}

		/// <summary>
		/// The description shown in the header below the title.
		/// </summary>
		[Localizable(true)]
		public string HeaderDescription
		{
			get { return m_header.Description; }
			set { m_header.Description = value; }
		}

		/// <summary>
		/// True when Next on this page finishes the wizard instead of going on.
		/// </summary>
		[DefaultValue(false)]
		public bool IsFinishPage { get; set; }

		/// <summary>
		/// The page title, shown in the header.
		/// </summary>
		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[Localizable(true)]
		public override string Text
		{
			get { return base.Text; }
			set
			{
				base.Text = value;
				if (m_header != null)
					m_header.Title = value;
			}
		}

		#endregion

		#region Page flow

		/// <summary>
		/// Raises <see cref="ShowFromNext"/>, as <paramref name="pWizard"/> does when Next shows this page.
		/// </summary>
		public virtual void OnShowFromNext(Wizard pWizard)
		{
			this.ShowFromNext?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Raises <see cref="ShowFromBack"/>, as <paramref name="pWizard"/> does when Back shows this page.
		/// </summary>
		public virtual void OnShowFromBack(Wizard pWizard)
		{
			this.ShowFromBack?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Raises <see cref="CloseFromNext"/>.
		/// </summary>
		public virtual void OnCloseFromNext(PageEventArgs pArgs)
		{
			this.CloseFromNext?.Invoke(this, pArgs);
		}

		/// <summary>
		/// Raises <see cref="CloseFromBack"/>.
		/// </summary>
		public virtual void OnCloseFromBack(PageEventArgs pArgs)
		{
			this.CloseFromBack?.Invoke(this, pArgs);
		}

		#endregion

		#region Layout

		/// <summary>
		/// Keeps the header at the back of the z-order, so it is docked first and the page's own
		/// controls (docked or placed) lie below it.
		/// </summary>
		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			if (e.Control != m_header)
				m_header.SendToBack();
		}

		#endregion
	}
}
