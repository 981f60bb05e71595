// Stand-in for the maker's framework, Jam.Forms.EventArgs<T>: event arguments carrying one object.
using System;

namespace Jam.Forms
{
	/// <summary>
	/// Event arguments that carry one object of type <typeparamref name="T"/>.
	/// </summary>
	public class EventArgs<T> : EventArgs
	{
		#region Construction

		/// <summary>
		/// Creates the arguments for <paramref name="pReferencedObject"/>.
		/// </summary>
		public EventArgs(T pReferencedObject)
		{
			this.ReferencedObject = pReferencedObject;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The object the event is about.
		/// </summary>
		public T ReferencedObject { get; }

		#endregion
	}
}
