/*
 * Shows actions in a combo box, drawing each one as an icon plus its name. DrawActionItem picks
 * the item at an index and hands drawing to it; ActionComboxItem.DrawItem shortens long names with
 * an ellipsis in the edit area and paints selected list rows in the highlight color. The available
 * list can be rebuilt from the action repository, sorted by name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Cysaren.ExtensionMethods;
using Jam.Forms;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Persistence;
using Jam.Utils;

using Action = Cysaren.ServerSentinel.Actions.Action;

namespace Cysaren.DataModel.UserControls
{
	public class ActionComboBox : BaseComboBox<Action>
	{
		#region Properties
		/// <summary>
		/// Both properties forward to the base selection and list, and are hidden from the designer
		/// so neither is serialized into form code.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Action SelectedAction
		{
			get { return this.SelectedObject; }
			set { this.SelectedObject = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IList<Action> ActionsAvailable
		{
			get { return this.AvailableObjects; }
			set { this.AvailableObjects = value; }
		}
		#endregion

		protected void DrawActionItem(object sender, DrawItemEventArgs pDrawItemEvent)
		{
			if (pDrawItemEvent == null)
				throw new ArgumentNullException("pDrawItemEvent");

			// An index of -1 or past the end, as with an empty list, gets only its background
			// painted.
			if (pDrawItemEvent.Index <= -1 || pDrawItemEvent.Index >= this.Items.Count)
			{
				pDrawItemEvent.DrawBackground();
				return;
			}

			ActionComboxItem ai = this.Items[pDrawItemEvent.Index] as ActionComboxItem;
			// Items that are not action items are drawn as image combo items.
			if (ai == null)
			{
				ImageComboBoxItem aci = this.Items[pDrawItemEvent.Index] as ImageComboBoxItem;
				aci.DrawItem(this, pDrawItemEvent);

				return;
			}

			Action dataObj = ai.Item;
			if (dataObj == null)
				return;

			ai.DrawItem(this, pDrawItemEvent);
		}

		private void OnActionAddedToPool(object pSender, ActionRepositoryChangedEventArgs pArgs)
		{
			IActionRepository lrepository = Service.WatchConfig.Instance.ActionRepository;
			// The event arguments are ignored, and the whole list is replaced from the repository,
			// ordered by Name.
			this.ActionsAvailable = lrepository.OrderBy(a => a.Name).ToList();
		}
	}

	public class ActionComboxItem : BaseComboItem<Action>
	{
		public ActionComboxItem(Action pAction)
			: base(pAction)
		{ }

		public void DrawItem(Control pDisplayControl, DrawItemEventArgs evtArgs)
		{
			bool selectedItem;

			if (evtArgs == null)
				throw new ArgumentNullException("evtArgs");
			if (pDisplayControl == null)
				throw new ArgumentNullException("comboBox");

			int offset = 0;
			Rectangle rect = evtArgs.Bounds;

			Graphics graphics = evtArgs.Graphics;
			Font itemFont = pDisplayControl.Font;
			// The icon comes from the action's runtime type, so actions of one type share it. With
			// no icon, the text starts 2 pixels from the left edge.
			Image itemImage = this.Item.GetType().GetIcon(IconSize.Small);

			int imageOffsetX = itemImage != null ? itemImage.Width : 0;

			// Get the name of the action.
			string itemText = this.Item.Name;

			if ((evtArgs.State & DrawItemState.ComboBoxEdit) != 0)
			{
				SizeF stringSize = TextRenderer.MeasureText(graphics, itemText, itemFont);
				// Finds the longest prefix that fits with "..." appended, using halving steps. For
				// a 20-character name it tries 10 characters, then 15 if 10 fit or 5 if not, then
				// steps of 3, 2 and 1. If no prefix fits, the text becomes empty.
				if (stringSize.Width > (rect.Width - 16))
				{
					int delta = 0;
					int end = itemText.Length;
					string result = string.Empty;
					while (end > 1)
					{
						end -= end / 2;
						int start = delta + end;
						if (start > itemText.Length)
							continue;

						string newStr = itemText.Substring(0, start) + "...";
						stringSize = TextRenderer.MeasureText(graphics, newStr, itemFont);
						if (stringSize.Width > rect.Width - 16)
							continue;

						delta += end;
						result = newStr;
					}
					itemText = result;
				}
			}

			selectedItem = ((evtArgs.State & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit) ? true : false;

			// Set the rectangle where we will draw the text.
			Rectangle destRect = new Rectangle(new Point(2 + rect.X + imageOffsetX + offset, rect.Y), rect.Size);
			RectangleF destRectF = new RectangleF(destRect.X, destRect.Y + 1, destRect.Width, destRect.Height);

			// Create a Brush in the default background colors and use it to paint the background.
			using (Brush backgroundBrush = new SolidBrush(pDisplayControl.BackColor))
			{
				// Unselected rows and the edit area get the control's back color with black text,
				// and a selected list row gets the system highlight with white text. The fill
				// starts after the icon, which is drawn afterwards at 16 by 16 pixels.
				if ((evtArgs.State & DrawItemState.Selected) == 0 | selectedItem)
				{
					graphics.FillRectangle(backgroundBrush, destRect);

					// Get a brush for the selected color and use it to paint the text string.
					Brush foregroundBrush = System.Drawing.Brushes.Black;
					graphics.DrawString(itemText, itemFont, foregroundBrush, destRectF);
				}
				else
				{
					Brush backgroundSelectedBrush = selectedItem ? backgroundBrush : SystemBrushes.Highlight;
					graphics.FillRectangle(backgroundSelectedBrush, destRect);

					// Get a brush for the selected color and use it to paint the text string.
					Brush foregroundSelectedBrush = System.Drawing.Brushes.White;
					graphics.DrawString(itemText, itemFont, foregroundSelectedBrush, destRectF);
				}
			}

			// Add the action image.
			if (itemImage != null)
			{
				evtArgs.Graphics.DrawImage(itemImage, rect.X + offset, rect.Y, 16, 16);
			}
		}
	}
}
