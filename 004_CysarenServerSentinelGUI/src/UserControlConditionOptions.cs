/*
 * Edits a condition's name and description; the text boxes hold the only copy, read and written
 * through Name and Description.
 */
using System.Windows.Forms;

namespace Cysaren.ServerSentinel.GUI
{
	public partial class UserControlConditionOptions : UserControl
	{
		public string Name
		{
			get { return this.textBoxName.Text; }
			set { this.textBoxName.Text = value; }
		}

		public string Description
		{
			get { return this.textBoxDescription.Text; }
			set { this.textBoxDescription.Text = value; }
		}

		public UserControlConditionOptions()
		{
			this.InitializeComponent();
		}
	}
}
