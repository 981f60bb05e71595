// Stand-in for the Independentsoft.Exchange item and folder types the Outlook task action fills (the library is
// not served): Item, Task, Body, Mailbox, FolderId and StandardFolderId. Service turns them into EWS XML.
using System;

namespace Independentsoft.Exchange
{
	/// <summary>
	/// Text of an item and its format.
	/// </summary>
	public class Body
	{
		public Body(string pText, BodyType pType)
		{
			Text = pText ?? string.Empty;
			Type = pType;
		}

		public string Text { get; private set; }

		public BodyType Type { get; private set; }
	}

	/// <summary>
	/// A mailbox, named by its SMTP address.
	/// </summary>
	public class Mailbox
	{
		public Mailbox(string pEmailAddress)
		{
			EmailAddress = pEmailAddress;
		}

		public string EmailAddress { get; private set; }
	}

	/// <summary>
	/// A folder that an item is saved in.
	/// </summary>
	public abstract class FolderId
	{
	}

	/// <summary>
	/// A well-known folder, of the caller's own mailbox or of <see cref="Mailbox"/>.
	/// </summary>
	public class StandardFolderId : FolderId
	{
		public StandardFolderId(StandardFolder pFolder, Mailbox pMailbox)
		{
			Folder = pFolder;
			Mailbox = pMailbox;
		}

		public StandardFolder Folder { get; private set; }

		public Mailbox Mailbox { get; private set; }
	}

	/// <summary>
	/// An item of a mailbox.
	/// </summary>
	public abstract class Item
	{
		public string Subject { get; set; }

		public Body Body { get; set; }

		public Importance Importance { get; set; }

		public bool ReminderIsSet { get; set; }

		/// <summary>When the reminder is due (UTC); sent only with ReminderIsSet.</summary>
		public DateTime ReminderDueBy { get; set; }
	}

	/// <summary>
	/// A task: the item the Outlook task action creates.
	/// </summary>
	public class Task : Item
	{
		public string Owner { get; set; }

		/// <summary>Start date (UTC); DateTime.MinValue: none.</summary>
		public DateTime StartDate { get; set; }

		/// <summary>Due date (UTC); DateTime.MinValue: none.</summary>
		public DateTime DueDate { get; set; }
	}
}
