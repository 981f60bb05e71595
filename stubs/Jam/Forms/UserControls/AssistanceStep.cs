// Stand-in for the maker's framework, Jam.Forms.UserControls.AssistanceStep: one step of an
// assistant (a step-by-step editor of an object): title, subtitle, the edited object and the
// applying of the step's settings to it.
using System.ComponentModel;
using System.Windows.Forms;

namespace Jam.Forms.UserControls
{
	/// <summary>
	/// A step of an assistant. The host shows <see cref="Title"/> and <see cref="SubTitle"/>, sets
	/// <see cref="EditObject"/>, lets the user go on while <see cref="ValidToGoOn"/> holds and calls
	/// <see cref="ApplySettings"/> with the edited object.
	/// </summary>
	public class AssistanceStep : UserControl
	{
		#region Properties

		/// <summary>The title of the step.</summary>
		[Browsable(false)]
		public virtual string Title
		{
			get { return this.Text; }
		}

		/// <summary>The explanation below the title.</summary>
		[Browsable(false)]
		public virtual string SubTitle
		{
			get { return string.Empty; }
		}

		/// <summary>Whether the input of the step allows going on.</summary>
		[Browsable(false)]
		public virtual bool ValidToGoOn
		{
			get { return true; }
		}

		/// <summary>The object the step edits.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual object EditObject { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Writes the step's settings into <paramref name="pEditObject"/>; the base keeps it as
		/// <see cref="EditObject"/>.
		/// </summary>
		public virtual void ApplySettings(object pEditObject)
		{
			this.EditObject = pEditObject;
		}

		#endregion
	}
}
