// Stand-in for the maker's framework, Jam.Forms.IRequireReturnKey: lets an editor tell its host
// dialog when the Return key must reach an input (a multi-line text) instead of the default button.
using System;

namespace Jam.Forms
{
	/// <summary>
	/// Implemented by controls that sometimes need the Return key themselves.
	/// </summary>
	public interface IRequireReturnKey
	{
		/// <summary>
		/// Raised when an input that needs Return gets the focus; the host drops its accept button.
		/// </summary>
		event EventHandler KeyEnterRequiredForInput;

		/// <summary>
		/// Raised when that input loses the focus; the host restores its accept button.
		/// </summary>
		event EventHandler KeyEnterNoMoreRequired;
	}
}
