/*
 * A Windows Forms dialog that gathers MIB file paths, parses them all into one shared MibNodes
 * collection and writes a single generated source file. The Browse dialog's filter choice sets
 * OutputLanguage, which later picks both the file extension and the language passed to
 * GenerateCode. A parse failure in one MIB is logged to the status list and the loop moves on, so
 * code is still generated from whatever did parse. The path of a successful output is left in
 * generatedFiles for other code in the assembly to read.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Briderix.Snmp;


namespace MibCompiler
{
	/// <summary>
	/// CompileMib is simply a winform GUI wrapper for the Briderix Snmp Compiler
	/// </summary>
	internal class MibCompilerForm : Form
	{

		/// <summary>
		/// Cleared at the start of each compile; it holds at most one path, and only after
		/// GenerateCode returns without throwing.
		/// </summary>
		internal readonly ArrayList generatedFiles = new ArrayList();	// List of code files created


		/// <summary>MIB Files to selert from</summary>
		private System.Windows.Forms.ListBox listMibs;

		/// <summary>If this field is set, it will become the initial output directory in the form.</summary>
		private string initialOutputDir = "";

		/// <summary>Button to select MIB files to import</summary>
		private System.Windows.Forms.Button btnSelect;

		/// <summary>Button to remove a MIB from the list of MIBs to import</summary>
		private System.Windows.Forms.Button btnRemove;

		private System.Windows.Forms.Button btnCompile;

		/// <summary>
		/// Set only in btnSelectOutputDir_Click from the save dialog's filter index;
		/// btnCompile_Click reads it to choose the extension and the generator language.
		/// </summary>
		internal Language OutputLanguage;

		/// <summary>Source Code Output Directory</summary>
		private System.Windows.Forms.TextBox textOutputDir;

		/// <summary>Symbolic File Path to Source Code Directory</summary>
		private System.Windows.Forms.Button btnBrowse;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;

		/// <summary>Process Status/Output</summary>
		private System.Windows.Forms.ListBox listStatus;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The "Clear" button; its handler empties the MIB list.
		/// </summary>
		private System.Windows.Forms.Button button1;

		public MibCompilerForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>Clean up any resources being used.</summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MibCompilerForm));
			this.btnSelect = new System.Windows.Forms.Button();
			this.listMibs = new System.Windows.Forms.ListBox();
			this.btnCompile = new System.Windows.Forms.Button();
			this.btnRemove = new System.Windows.Forms.Button();
			this.textOutputDir = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.listStatus = new System.Windows.Forms.ListBox();
			this.button1 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btnSelect
			// 
			this.btnSelect.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnSelect.Location = new System.Drawing.Point( 480, 32 );
			this.btnSelect.Name = "btnSelect";
			this.btnSelect.Size = new System.Drawing.Size( 75, 23 );
			this.btnSelect.TabIndex = 0;
			this.btnSelect.Text = "Select";
			this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
			// 
			// listMibs
			// 
			this.listMibs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.listMibs.HorizontalScrollbar = true;
			this.listMibs.Location = new System.Drawing.Point( 16, 32 );
			this.listMibs.Name = "listMibs";
			this.listMibs.Size = new System.Drawing.Size( 456, 108 );
			this.listMibs.TabIndex = 1;
			this.listMibs.SelectedIndexChanged += new System.EventHandler(this.listMibs_SelectedIndexChanged);
			// 
			// btnCompile
			// 
			this.btnCompile.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnCompile.Location = new System.Drawing.Point( 480, 216 );
			this.btnCompile.Name = "btnCompile";
			this.btnCompile.Size = new System.Drawing.Size( 75, 52 );
			this.btnCompile.TabIndex = 12;
			this.btnCompile.Text = "Generate Source Code File";
			this.btnCompile.Click += new System.EventHandler(this.btnCompile_Click);
			// 
			// btnRemove
			// 
			this.btnRemove.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnRemove.Enabled = false;
			this.btnRemove.Location = new System.Drawing.Point( 480, 64 );
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size( 75, 23 );
			this.btnRemove.TabIndex = 4;
			this.btnRemove.Text = "Remove";
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// textOutputDir
			// 
			this.textOutputDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.textOutputDir.Location = new System.Drawing.Point( 16, 168 );
			this.textOutputDir.Name = "textOutputDir";
			this.textOutputDir.Size = new System.Drawing.Size( 456, 20 );
			this.textOutputDir.TabIndex = 6;
			// 
			// btnBrowse
			// 
			this.btnBrowse.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnBrowse.Location = new System.Drawing.Point( 480, 168 );
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size( 75, 23 );
			this.btnBrowse.TabIndex = 7;
			this.btnBrowse.Text = "Browse";
			this.btnBrowse.Click += new System.EventHandler(this.btnSelectOutputDir_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point( 16, 16 );
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size( 232, 16 );
			this.label1.TabIndex = 8;
			this.label1.Text = "Import MIB Files";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point( 16, 152 );
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size( 216, 16 );
			this.label2.TabIndex = 9;
			this.label2.Text = "Output Source Code File";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point( 16, 200 );
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size( 224, 16 );
			this.label3.TabIndex = 10;
			this.label3.Text = "Status";
			// 
			// listStatus
			// 
			this.listStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.listStatus.HorizontalScrollbar = true;
			this.listStatus.Location = new System.Drawing.Point( 16, 216 );
			this.listStatus.Name = "listStatus";
			this.listStatus.Size = new System.Drawing.Size( 456, 160 );
			this.listStatus.TabIndex = 11;
			// 
			// button1
			// 
			this.button1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.button1.Location = new System.Drawing.Point( 480, 96 );
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size( 75, 23 );
			this.button1.TabIndex = 5;
			this.button1.Text = "Clear";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// CompileMib
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
			this.ClientSize = new System.Drawing.Size( 568, 398 );
			this.Controls.Add(this.button1);
			this.Controls.Add( this.listStatus );
			this.Controls.Add( this.label3 );
			this.Controls.Add( this.label2 );
			this.Controls.Add( this.label1 );
			this.Controls.Add( this.btnBrowse );
			this.Controls.Add( this.textOutputDir );
			this.Controls.Add( this.btnRemove );
			this.Controls.Add( this.btnCompile );
			this.Controls.Add( this.listMibs );
			this.Controls.Add( this.btnSelect );
			this.Icon = ( (System.Drawing.Icon)( resources.GetObject("$this.Icon") ) );
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CompileMib";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Import MIB Files";
			this.Load += new System.EventHandler(this.CompileMib_Load);
			this.ResumeLayout( false );
			this.PerformLayout();

		}
		#endregion


		// ######################### EVENT HANDLERS #############################

		/// <summary>Shows a dialog that allows the user to select MIB source files to import</summary>
		private void btnSelect_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.Filter = "MIB files (*.mib)|*.mib|All files (*.*)|*.*";
			dialog.FilterIndex = 1;
			dialog.Title = "Select MIB files";
			dialog.RestoreDirectory = true;
			dialog.Multiselect = true;

			DialogResult result = dialog.ShowDialog(this);

			if (result == DialogResult.OK)
			{
				// Paths are appended without a duplicate check, so a file picked twice is parsed
				// twice.
				for (int i = 0, l = dialog.FileNames.Length; i < l; i++)
					listMibs.Items.Add(dialog.FileNames[i]);
			}
		}

		private void listMibs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Remove stays usable only while a row is selected; SelectedIndex is -1 when none is.
			if (listMibs.SelectedIndex >= 0)
				btnRemove.Enabled = true;
			else
				btnRemove.Enabled = false;
		}

		/// <summary>
		/// Remove button was clicked
		/// </summary>
		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			int idx = listMibs.SelectedIndex;
			if (idx >= 0)
				listMibs.Items.RemoveAt(idx);
		}


		private void btnSelectOutputDir_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog dialog = new SaveFileDialog();
			dialog.Filter = "C Sharp Code Files (*.cs)|*.cs|Visual Basic Code File (*.vb)|*.vb|C++ Code Files (*.cpp)|*.cpp";
			dialog.FilterIndex = 1;
			dialog.Title = "Select File to Save Generated Code";
			dialog.RestoreDirectory = true;

			DialogResult result = dialog.ShowDialog(this);

			if (result == DialogResult.OK)
			{
				textOutputDir.Text = dialog.FileNames[0];
				// FilterIndex is 1-based and follows the filter string order: choosing "*.vb"
				// gives 2, which maps to VisualBasic.
				switch (dialog.FilterIndex)
				{
					case 1:
						OutputLanguage = Language.CSharp;
						break;
					case 2:
						OutputLanguage = Language.VisualBasic;
						break;
					case 3:
						OutputLanguage = Language.Cpp;
						break;
					default:
						return;
				}
			}
		}

		private void btnCompile_Click(object sender, System.EventArgs e)
		{
			listStatus.Items.Clear();
			generatedFiles.Clear();

			// The output path is checked before the MIB list, so an empty path is reported first
			// even when both are missing.
			if (textOutputDir.Text.Length == 0)
			{
				MessageBox.Show("Please select an output directory.", "Error");
				textOutputDir.Focus();
				return;
			}

			if (listMibs.Items.Count == 0)
			{
				MessageBox.Show("Please Select at least one MIB file to compile.", "Error");
				return;
			}

			// The buttons are disabled while compiling and re-enabled after code generation,
			// whether or not it succeeded.
			btnSelect.Enabled = false;
			btnRemove.Enabled = false;
			btnCompile.Enabled = false;

			MibNodes mibNodes = new MibNodes();

			FileStream fs;

			foreach (string file in listMibs.Items)
			{
				listStatus.Items.Add("Parsing file: " + file);
				// Update repaints the list now, because this loop runs on the UI thread and would
				// otherwise show nothing until the handler returns.
				listStatus.Update();

				try
				{
					using (fs = new FileStream(file, FileMode.Open, FileAccess.Read))
					{
						mibNodes.Parse(fs);
						fs.Close();
					}
				}
				catch (Exception ex)
				{
					listStatus.Items.Add("ERROR Compiling MIB: " + file);
					listStatus.Items.Add("    " + ex.Message);
					listStatus.Update();
				}
			}
			string outputFile = textOutputDir.Text;

			FileStream codeFileStream = null;

			try
			{
				// Any extension is replaced by the one for OutputLanguage: with CSharp,
				// "C:\out\Mib.txt" becomes "C:\out\Mib" and then "C:\out\Mib.cs". pos > 0 leaves a
				// name that starts with its only dot unchanged.
				int pos = outputFile.LastIndexOf(".");
				if (pos > 0)
					outputFile = outputFile.Substring(0, pos);

				if (OutputLanguage == Language.CSharp)
					outputFile += ".cs";
				else if (OutputLanguage == Language.VisualBasic)
					outputFile += ".vb";
				else if (OutputLanguage == Language.Cpp)
					outputFile += ".cpp";

				listStatus.Items.Add("Generating Code File: " + outputFile);
				listStatus.Update();

				// FileMode.Create overwrites an existing file of the same name.
				codeFileStream = new FileStream(outputFile, FileMode.Create);

				mibNodes.GenerateCode(codeFileStream, OutputLanguage);

				listStatus.Items.Add("Code Generation Complete");
				listStatus.Update();

				generatedFiles.Add(outputFile);
			}
			catch (Exception ex)
			{
				listStatus.Items.Add("ERROR Generating Code File: " + outputFile);
				listStatus.Items.Add("    " + ex.Message);
				listStatus.Update();
			}

			btnSelect.Enabled = true;
			btnRemove.Enabled = true;
			btnCompile.Enabled = true;
			// Closing after the catch means the stream is closed on both the success and the error
			// path.
			if (codeFileStream != null)
				codeFileStream.Close();

		}

		private void CompileMib_Load(object sender, System.EventArgs e)
		{
			textOutputDir.Text = initialOutputDir;
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			listMibs.Items.Clear();
		}


		/// <summary>Sets the initial directory that the output directory path shows at startup</summary>
		public string InitialOutputDirectory
		{
			get
			{
				return initialOutputDir;
			}

			set
			{
				initialOutputDir = value;

				// Drops one trailing backslash, so "C:\out\" is stored as "C:\out".
				if (initialOutputDir.EndsWith(@"\"))
					initialOutputDir = initialOutputDir.Substring(0, initialOutputDir.Length-1);
			}
		}

	}

}
