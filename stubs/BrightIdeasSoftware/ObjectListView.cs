// Stand-in for BrightIdeasSoftware.ObjectListView (ObjectListView is not served): a WinForms ListView in
// Details view that shows a list of objects, one row each, with the cells read by its OLVColumns.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
	/// <summary>
	/// A ListView that shows objects: SetObjects fills it, each row's cells come from the OLVColumns,
	/// and each row's Tag is its object.
	/// </summary>
	public class ObjectListView : ListView
	{
		#region Fields

		private readonly List<OLVColumn> mAllColumns = new List<OLVColumn>();
		private readonly List<object> mObjects = new List<object>();
		private readonly Dictionary<Image, string> mImageKeys = new Dictionary<Image, string>();
		private bool mFittingColumns;

		#endregion

		#region Constructor

		public ObjectListView()
		{
			View = View.Details;
			FullRowSelect = true;
			HideSelection = false;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Every column the list knows, shown or not; Columns holds the ones shown.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<OLVColumn> AllColumns
		{
			get { return mAllColumns; }
		}

		/// <summary>
		/// The object of the (first) selected row, or null. Setting it selects that object's row alone.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object SelectedObject
		{
			get { return SelectedItems.Count == 0 ? null : SelectedItems[0].Tag; }
			set
			{
				SelectedItems.Clear();
				foreach (ListViewItem lItem in Items)
				{
					if (Equals(lItem.Tag, value))
					{
						lItem.Selected = true;
						lItem.Focused = true;
						lItem.EnsureVisible();
						break;
					}
				}
			}
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Shows <paramref name="pObjects"/> (null: none), one row each, replacing the rows shown.
		/// </summary>
		public void SetObjects(IEnumerable pObjects)
		{
			mObjects.Clear();
			if (pObjects != null)
				mObjects.AddRange(pObjects.Cast<object>());
			BuildList();
		}

		#endregion

		#region Overrides

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			FitFreeSpaceColumns();
		}

		protected override void OnColumnWidthChanged(ColumnWidthChangedEventArgs e)
		{
			base.OnColumnWidthChanged(e);
			FitFreeSpaceColumns();
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Makes one row per object, with the cells of the shown columns in their order. When ShowGroups is
		/// on, the rows are grouped by the first column.
		/// </summary>
		private void BuildList()
		{
			List<OLVColumn> lColumns = Columns.OfType<OLVColumn>().ToList();
			BeginUpdate();
			try
			{
				Items.Clear();
				Groups.Clear();
				Dictionary<string, ListViewGroup> lGroups = new Dictionary<string, ListViewGroup>();

				foreach (object lObject in mObjects)
				{
					ListViewItem lItem = new ListViewItem {Tag = lObject};
					for (int i = 0; i < lColumns.Count; i++)
					{
						string lText = lColumns[i].GetStringValue(lObject);
						if (i == 0)
							lItem.Text = lText;
						else
							lItem.SubItems.Add(lText);
					}
					if (lColumns.Count > 0)
					{
						SetImage(lItem, lColumns[0].GetImage(lObject));
						if (ShowGroups)
						{
							string lKey = lColumns[0].GetGroupKey(lObject);
							ListViewGroup lGroup;
							if (!lGroups.TryGetValue(lKey, out lGroup))
							{
								lGroup = new ListViewGroup(lKey, lKey);
								lGroups.Add(lKey, lGroup);
								Groups.Add(lGroup);
							}
							lItem.Group = lGroup;
						}
					}
					Items.Add(lItem);
				}
			}
			finally
			{
				EndUpdate();
			}
			FitFreeSpaceColumns();
		}

		/// <summary>
		/// Shows an ImageGetter result: an index or key into SmallImageList, or an Image / Icon that is
		/// added to SmallImageList (created when missing) once.
		/// </summary>
		private void SetImage(ListViewItem pItem, object pImage)
		{
			if (pImage == null)
				return;
			if (pImage is int)
			{
				pItem.ImageIndex = (int)pImage;
				return;
			}
			string lKey = pImage as string;
			if (lKey != null)
			{
				pItem.ImageKey = lKey;
				return;
			}

			Image lImage = pImage as Image;
			Icon lIcon = pImage as Icon;
			if (lImage == null && lIcon != null)
				lImage = lIcon.ToBitmap();
			if (lImage == null)
				return;

			if (SmallImageList == null)
				SmallImageList = new ImageList {ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16)};
			string lImageKey;
			if (!mImageKeys.TryGetValue(lImage, out lImageKey))
			{
				lImageKey = "olv" + mImageKeys.Count;
				SmallImageList.Images.Add(lImageKey, lImage);
				mImageKeys.Add(lImage, lImageKey);
			}
			pItem.ImageKey = lImageKey;
		}

		/// <summary>
		/// Gives the columns with FillsFreeSpace the width the other shown columns leave free, shared equally.
		/// </summary>
		private void FitFreeSpaceColumns()
		{
			if (mFittingColumns || View != View.Details)
				return;
			List<OLVColumn> lFilling = Columns.OfType<OLVColumn>().Where(i => i.FillsFreeSpace).ToList();
			if (lFilling.Count == 0)
				return;

			mFittingColumns = true;
			try
			{
				int lFixed = Columns.Cast<ColumnHeader>().Where(i => !lFilling.Contains(i)).Sum(i => i.Width);
				int lFree = ClientSize.Width - lFixed;
				int lEach = lFree / lFilling.Count;
				if (lEach <= 0)
					return;
				foreach (OLVColumn lColumn in lFilling)
					lColumn.Width = lEach;
			}
			finally
			{
				mFittingColumns = false;
			}
		}

		#endregion
	}
}
