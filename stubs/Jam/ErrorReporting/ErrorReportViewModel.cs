// Stand-in for the maker's framework, Jam.ErrorReporting.ErrorReportViewModel: the data context an
// error report window is given. The window's views bind to none of its members.

namespace Jam.ErrorReporting
{
	/// <summary>
	/// The data context of an error report window.
	/// </summary>
	public class ErrorReportViewModel
	{
	}
}
