// Plain stand-in for MSDASC.DataLinks and MSDASC.DataLinksClass of the MSDASC interop assembly (the OLE DB service
// component's Data Link dialog, a Windows COM component that is not present here): only PromptEdit, which
// Cysaren.Data.OleDatabase calls. The members are bound late through IDispatch, by name; creating the object fails
// at run time on this machine.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MSDASC
{
	/// <summary>
	/// The Data Link dialog (the IDataSourceLocator dual interface, used through IDispatch).
	/// </summary>
	[ComImport]
	[Guid("2206CCB2-19C1-11D1-89E0-00C04FD7A829")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[CoClass(typeof(DataLinksClass))]
	public interface DataLinks
	{
		/// <summary>
		/// Shows the dialog for an existing ADO connection, whose connection string the user edits.
		/// </summary>
		/// <param name="ppADOConnection">The ADO connection to edit.</param>
		/// <returns><c>true</c> if the user confirmed the dialog.</returns>
		bool PromptEdit([In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object ppADOConnection);
	}

	/// <summary>
	/// The Data Link component (ProgID DataLinks).
	/// </summary>
	[ComImport]
	[Guid("2206CDB2-19C1-11D1-89E0-00C04FD7A829")]
	[ClassInterface(ClassInterfaceType.None)]
	public class DataLinksClass : DataLinks
	{
		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern bool PromptEdit([In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object ppADOConnection);
	}
}
