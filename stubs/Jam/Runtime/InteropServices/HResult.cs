// Stand-in for the maker's framework, Jam.Runtime.InteropServices.HResult.

namespace Jam.Runtime.InteropServices
{
	/// <summary>
	/// HRESULT codes of Windows errors.
	/// </summary>
	public static class HResult
	{
		/// <summary>E_ACCESSDENIED: access is denied.</summary>
		public const int AccessDenied = unchecked((int)0x80070005);

		/// <summary>The process can not access the file because another process uses it (ERROR_SHARING_VIOLATION).</summary>
		public const int SharingViolation = unchecked((int)0x80070020);

		/// <summary>RPC_E_DISCONNECTED: the called object has disconnected from its clients.</summary>
		public const int RpcDisconnected = unchecked((int)0x80010108);
	}
}
