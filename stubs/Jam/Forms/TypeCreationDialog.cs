// Stand-in for the maker's framework, Jam.Forms.TypeCreationDialog: lets the user pick one of the
// creatable types derived from a filter and creates an instance of it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Jam.Forms
{
	/// <summary>
	/// A shared dialog listing the public, non-abstract classes with a parameterless constructor that
	/// derive from (or implement) one of <see cref="InstantiableTypeFilter"/>, found in the loaded
	/// assemblies. OK creates an instance of the selected type into <see cref="CreatedInstance"/>.
	/// </summary>
	public class TypeCreationDialog : Form
	{
		#region Fields

		private static TypeCreationDialog s_instance;
		private readonly ListBox m_typeListBox;
		private readonly Button m_buttonOk;
		private Type[] m_filter = new Type[0];

		#endregion

		#region Construction

		/// <summary>
		/// Creates the dialog.
		/// </summary>
		public TypeCreationDialog()
		{
			this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ShowInTaskbar = false;
			this.ClientSize = new Size(360, 320);

			m_typeListBox = new ListBox { Location = new Point(12, 12), Size = new Size(336, 264), Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, Sorted = true };
			m_buttonOk = new Button { Text = "OK", Size = new Size(75, 23), Location = new Point(192, 285), Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Enabled = false };
			Button lButtonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Size = new Size(75, 23), Location = new Point(273, 285), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			m_typeListBox.SelectedIndexChanged += (pSender, pArgs) => m_buttonOk.Enabled = m_typeListBox.SelectedItem != null;
			m_typeListBox.DoubleClick += (pSender, pArgs) => this.CreateSelected();
			m_buttonOk.Click += (pSender, pArgs) => this.CreateSelected();

			this.Controls.Add(m_typeListBox);
			this.Controls.Add(m_buttonOk);
			this.Controls.Add(lButtonCancel);
			this.AcceptButton = m_buttonOk;
			this.CancelButton = lButtonCancel;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The shared dialog.
		/// </summary>
		public static TypeCreationDialog Instance
		{
			get
			{
				if (s_instance == null || s_instance.IsDisposed)
					s_instance = new TypeCreationDialog();
				return s_instance;
			}
		}

		/// <summary>
		/// The base types (or interfaces) of the types offered.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Type[] InstantiableTypeFilter
		{
			get { return m_filter; }
			set { m_filter = value ?? new Type[0]; }
		}

		/// <summary>
		/// The instance created by the last OK; null after Cancel.
		/// </summary>
		[Browsable(false)]
		public object CreatedInstance { get; private set; }

		#endregion

		#region Methods

		/// <summary>
		/// Lists the types matching the filter each time the dialog opens.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			this.CreatedInstance = null;
			m_typeListBox.Items.Clear();
			foreach (Type lType in this.FindTypes())
				m_typeListBox.Items.Add(new TypeItem(lType));
		}

		private IEnumerable<Type> FindTypes()
		{
			foreach (Assembly lAssembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] lTypes;
				try
				{
					lTypes = lAssembly.GetExportedTypes();
				}
				catch (Exception lException) when (lException is NotSupportedException || lException is ReflectionTypeLoadException || lException is System.IO.FileNotFoundException)
				{
					continue;
				}
				foreach (Type lType in lTypes)
				{
					if (lType.IsClass && !lType.IsAbstract && !lType.ContainsGenericParameters && lType.GetConstructor(Type.EmptyTypes) != null
						&& m_filter.Any(pFilter => pFilter.IsAssignableFrom(lType)))
						yield return lType;
				}
			}
		}

		private void CreateSelected()
		{
			if (!(m_typeListBox.SelectedItem is TypeItem lItem))
				return;
			this.CreatedInstance = Activator.CreateInstance(lItem.Type);
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		#endregion

		#region Nested types

		private sealed class TypeItem
		{
			public TypeItem(Type pType)
			{
				this.Type = pType;
			}

			public Type Type { get; }

			public override string ToString()
			{
				DisplayNameAttribute lDisplayName = (DisplayNameAttribute)Attribute.GetCustomAttribute(this.Type, typeof(DisplayNameAttribute));
				return lDisplayName != null && !string.IsNullOrEmpty(lDisplayName.DisplayName) ? lDisplayName.DisplayName : this.Type.Name;
			}
		}

		#endregion
	}
}
