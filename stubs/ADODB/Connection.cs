// Plain stand-in for ADODB.Connection and ADODB.ConnectionClass of the ADODB interop assembly (Microsoft ActiveX
// Data Objects, a Windows COM component that is not present here): only the connection string that
// Cysaren.Data.OleDatabase sets and reads back. The members are bound late through IDispatch, by name; creating
// the object fails at run time on this machine.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ADODB
{
	/// <summary>
	/// An ADO connection (the _Connection dual interface, used through IDispatch).
	/// </summary>
	[ComImport]
	[Guid("00001550-0000-0010-8000-00AA006D2EA4")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[CoClass(typeof(ConnectionClass))]
	public interface Connection
	{
		/// <summary>
		/// Gets or sets the OLE DB connection string.
		/// </summary>
		string ConnectionString
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}
	}

	/// <summary>
	/// The ADO connection component (ProgID ADODB.Connection).
	/// </summary>
	[ComImport]
	[Guid("00000514-0000-0010-8000-00AA006D2EA4")]
	[ClassInterface(ClassInterfaceType.None)]
	public class ConnectionClass : Connection
	{
		/// <inheritdoc />
		public virtual extern string ConnectionString
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}
	}
}
