// Stand-in for the maker's framework, Jam.Forms.TemplateEngine.VariableTextEditor: a text box for a
// template with a tool strip that inserts the variables of a TemplateVariableContext at the caret.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Jam.TemplateEngine;

namespace Jam.Forms.TemplateEngine
{
	/// <summary>
	/// A template text box. Its "Variables" menu lists, per type of <see cref="TemplateVariableContext"/>,
	/// the variables of that type; choosing one inserts its variable text at the caret.
	/// </summary>
	public class VariableTextEditor : UserControl
	{
		#region Fields

		private readonly TextBox m_textBox;
		private readonly ToolStrip m_toolStrip;
		private readonly ToolStripDropDownButton m_variablesButton;
		private TemplateVariableContext m_context;

		#endregion

		#region Construction

		/// <summary>
		/// Creates an empty single-line editor without variables.
		/// </summary>
		public VariableTextEditor()
		{
			m_textBox = new TextBox { Dock = DockStyle.Fill };
			m_variablesButton = new ToolStripDropDownButton("Variables") { Enabled = false };
			m_toolStrip = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
			m_toolStrip.Items.Add(m_variablesButton);
			m_textBox.TextChanged += (pSender, pArgs) => this.OnTextChanged(pArgs);
			this.Controls.Add(m_textBox);
			this.Controls.Add(m_toolStrip);
			this.Size = new Size(300, 150);
		}

		#endregion

		#region Properties

		/// <summary>
		/// The template text.
		/// </summary>
		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text
		{
			get { return m_textBox == null ? base.Text : m_textBox.Text; }
			set
			{
				if (m_textBox == null)
					base.Text = value;
				else
					m_textBox.Text = value ?? string.Empty;
			}
		}

		/// <summary>
		/// Whether the text has several lines (Return starts a new line).
		/// </summary>
		[DefaultValue(false)]
		public bool MultiLine
		{
			get { return m_textBox.Multiline; }
			set
			{
				m_textBox.Multiline = value;
				m_textBox.AcceptsReturn = value;
				m_textBox.ScrollBars = value ? ScrollBars.Vertical : ScrollBars.None;
			}
		}

		/// <summary>
		/// The variables offered; null offers none.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TemplateVariableContext TemplateVariableContext
		{
			get { return m_context; }
			set
			{
				m_context = value;
				this.FillVariables();
			}
		}

		#endregion

		#region Methods

		private void FillVariables()
		{
			m_variablesButton.DropDownItems.Clear();
			if (m_context != null)
			{
				foreach (Type lType in m_context.Types)
				{
					if (lType == null)
						continue;
					ToolStripMenuItem lTypeItem = new ToolStripMenuItem(lType.Name);
					foreach (PropertyInfo lProperty in TemplateEngineProcessor.GetVariableProperties(lType))
					{
						string lVariable = m_context.TemplateEngine.GetVariableText(lProperty);
						ToolStripMenuItem lItem = new ToolStripMenuItem(lProperty.Name) { ToolTipText = lVariable };
						lItem.Click += (pSender, pArgs) => this.InsertText(lVariable);
						lTypeItem.DropDownItems.Add(lItem);
					}
					if (lTypeItem.DropDownItems.Count > 0)
						m_variablesButton.DropDownItems.Add(lTypeItem);
				}
			}
			m_variablesButton.Enabled = m_variablesButton.DropDownItems.Count > 0;
		}

		private void InsertText(string pText)
		{
			m_textBox.SelectedText = pText;
			m_textBox.Focus();
		}

		#endregion
	}
}
