// Stand-in for the maker's framework: the event arguments of the Jam.Shell views.
using System;

namespace Jam.Shell
{
	/// <summary>
	/// Raised before a ShellListView or ShellTreeView runs the default command (open) of the selected
	/// item; a handler that did the work sets <see cref="InvocationProcessed"/>.
	/// </summary>
	public class InvokeCommandEventArgs : EventArgs
	{
		#region Construction

		/// <summary>
		/// Creates the arguments for the item at <paramref name="pPath"/>.
		/// </summary>
		public InvokeCommandEventArgs(string pPath)
		{
			this.Path = pPath;
		}

		#endregion

		#region Properties

		/// <summary>The full path of the selected item.</summary>
		public string Path { get; }

		/// <summary>Set by a handler that processed the command; the view then does nothing more.</summary>
		public bool InvocationProcessed { get; set; }

		#endregion
	}

	/// <summary>
	/// Raised for every item a <see cref="ShellListView"/> is about to list; a handler clears
	/// <see cref="CanAdd"/> to leave it out.
	/// </summary>
	public class AddItemEventArgs : EventArgs
	{
		#region Construction

		/// <summary>
		/// Creates the arguments for <paramref name="pItem"/>, which is listed unless refused.
		/// </summary>
		public AddItemEventArgs(ShellListItem pItem)
		{
			this.Item = pItem;
			this.CanAdd = true;
		}

		#endregion

		#region Properties

		/// <summary>The item to list.</summary>
		public ShellListItem Item { get; }

		/// <summary>Whether the item is listed.</summary>
		public bool CanAdd { get; set; }

		#endregion
	}
}
