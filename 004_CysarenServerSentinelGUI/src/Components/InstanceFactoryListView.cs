/*
 * A list view of type wrappers, backed by an InstanceFactoryTypeCollection that is created on
 * first use, whose InstantiableTypeFilter decides which types are listed. Setting a new filter
 * clears the current items first. InitColumns builds a name column with an icon and a description
 * column, filling both from the wrapped Type. When the item collection changes, the columns are
 * auto-sized to their content. Whenever a column width changes, ResizeColumns gives the
 * description column the width the name column leaves free, and mResizing blocks the re-entry that
 * its own width change would cause.
 */
using Cysaren.DataModel.ListView;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.GUI.Properties;
using BrightIdeasSoftware;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;
using Jam.Utils;

namespace Cysaren.ServerSentinel.GUI.Components
{
    using Resources = Cysaren.ServerSentinel.GUI.Properties.Resources; // the folder namespace GUI.Resources would hide the class
	public class InstanceFactoryListView : BaseListView<TypeWrapper>
	{
		//*****************************************************************************
		private SentinelListViewColumn cSimpleNameColumn;
		private SentinelListViewColumn cDescriptionColumn;
		/// <summary>
		/// This stays null until InstanceFactoryTypeCollection is first read, which creates it and
		/// installs it as ItemList.
		/// </summary>
		private InstanceFactoryTypeCollection cInstanceFactoryTypeCollection;
        /// <summary>
        /// This is a re-entry guard: it is true while ResizeColumns sets a width, so the
        /// ColumnWidthChanged that this raises is ignored.
        /// </summary>
        private bool mResizing;

		public System.Type SelectedType
		{
			get
			{
				// With nothing selected the property yields null instead of dereferencing a
				// missing wrapper.
				if (SelectedValue == null) {
					return null;
				}
				
				return SelectedValue.Type;
			}
		}

		public InstanceFactoryTypeCollection InstanceFactoryTypeCollection
		{
			get
			{
				if (cInstanceFactoryTypeCollection == null) {
					cInstanceFactoryTypeCollection = new InstanceFactoryTypeCollection();
					// ItemList is assigned only here, when the collection is first created, which
					// binds the view to this one collection instance.
					ItemList = cInstanceFactoryTypeCollection;
				}
				return cInstanceFactoryTypeCollection;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Type[] InstantiableTypeFilter
		{
			get { return InstanceFactoryTypeCollection.InstantiableTypeFilter; }
			set
			{
				// The existing items are cleared before the new filter is applied to the
				// collection.
				ClearItems();
				InstanceFactoryTypeCollection.InstantiableTypeFilter = value;
			}
		}

		//*****************************************************************************
	
		public InstanceFactoryListView() : this(null)
		{
		}

		protected override void InitializeComponent()
		{
			base.InitializeComponent();
			ItemSelectionChanged += OnListItemSelectionChanged;
		}

		public InstanceFactoryListView(IContainer pContainer) : base(pContainer)
		{
	        InitializeComponent();
			ColumnWidthChanged += OnInstanceFactoryListViewColumnWidthChanged;
		}

		//*****************************************************************************

		public override void InitColumns()
		{
			var lOLVTypeView = new TypedObjectListView<TypeWrapper>(this);
			lOLVTypeView.GenerateAspectGetters();

			// Left Column
			cSimpleNameColumn = new SentinelListViewColumn
			{
				Text = Resources.asn,
				IsEditable = false,
				Width = -1,
				TextAlign = HorizontalAlignment.Left,
				AspectName = "Name",
				UseInitialLetterForGroup = true
			};

			// Right Column
			cDescriptionColumn = new SentinelListViewColumn
    		{
	    		Text = Resources.asm,
	    		IsEditable = false,
	    		Width = 415,
	    		TextAlign = HorizontalAlignment.Left,
	    		FillsFreeSpace = true,
	    		AspectName = "Description",
	    		UseInitialLetterForGroup = true
    		};

			AllColumns.Add(cSimpleNameColumn);
	        AllColumns.Add(cDescriptionColumn);

			// ObjectListView keeps AllColumns as the full column set and Columns as the visible
			// ones, so each column is added to both.
			Columns.AddRange(new[] {
		        cSimpleNameColumn,
		        cDescriptionColumn
	        });

			AndConfigureListView();
		}

		private void AndConfigureListView()
		{
			// These getters take precedence over the AspectName values. They cast every row to
			// TypeWrapper and read the icon, display name and description from its Type.
			cSimpleNameColumn.ImageGetter = delegate(object rowObject)
			{
				var lRow = (TypeWrapper) rowObject;
				return lRow.Type.GetIcon(IconSize.Size16x16);
			};

			cSimpleNameColumn.AspectGetter = delegate(object rowObject)
			{
				var lRow = (TypeWrapper)rowObject;
				return lRow.Type.GetDisplayName();
			};

			cDescriptionColumn.AspectGetter = delegate(object rowObject)
			{
				var lRow = (TypeWrapper)rowObject;
				return lRow.Type.GetDescription();
			};
		}

		//*****************************************************************************
		protected override void OnItemCollectionChanged(object pSender, NotifyCollectionChangedEventArgs pArgs)
		{
			base.OnItemCollectionChanged(pSender, pArgs);
            // Layout is suspended during the auto-size so that the column changes are laid out
            // once, at ResumeLayout(true).
            SuspendLayout();
			// Auto-sizing changes column widths and raises ColumnWidthChanged, which runs
			// ResizeColumns again to refit the description column.
			AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
            ResumeLayout(true);
		}

		protected override void OnMouseUp(MouseEventArgs pArgs)
		{
			// The menu opens only if a ContextMenuStrip is assigned. It appears at the release
			// point, given in this control's coordinates.
			if (pArgs.Button == MouseButtons.Right && ContextMenuStrip != null) {
				ContextMenuStrip.Show(this, pArgs.Location.X, pArgs.Location.Y);
			}
			base.OnMouseUp(pArgs);
		}
		//*****************************************************************************
		// Autoset Column Width when Resize
		public void ResizeColumns(int pWidth)
		{
			if (mResizing) return;
			mResizing = true;
			if (cDescriptionColumn == null || cSimpleNameColumn == null) {
				return;
			}

			// For example, a 600-pixel view with a 150-pixel name column gives the description
			// column 600 - 150 - 5 = 445 pixels.
			cDescriptionColumn.Width = pWidth - cSimpleNameColumn.Width - 5;
			mResizing = false;
		}

		public void OnInstanceFactoryListViewColumnWidthChanged(object pSender, ColumnWidthChangedEventArgs pArgs)
		{
			if (mResizing) return;
			// This passes the control's whole Width, so any column width change, including a user
			// dragging a header, refits the description column to the remaining space.
			ResizeColumns(Width);
		}
	}
}
