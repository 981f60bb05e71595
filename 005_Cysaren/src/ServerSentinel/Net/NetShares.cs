/*
 * Lists the shares of a server through the Win32 NetShareEnum call at level 2, copies each
 * returned record into a managed ShareInfo, and then releases the native buffer. A non-zero status
 * from the call yields an empty list instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Jam.Diagnostics.Logging;

namespace Cysaren.ServerSentinel.Net
{
	public static class NetShares
	{
		internal static readonly ILog LOG = LogManager.GetLogger(typeof(NetShares));

		[DllImport("Netapi32.dll", CharSet = CharSet.Unicode)]
		private static extern int NetShareEnum(StringBuilder pServerName, int pLevel, ref IntPtr pBufPtr, uint pPrefMaxLen,
		                                       ref int pEntriesRead, ref int pTotalEntries, ref int pResumeHandle);

		[DllImport("Netapi32.dll")]
		private static extern int NetApiBufferFree(IntPtr pBuffer);

		public static List<ShareInfo> EnumNetShares(string pServer)
		{
			int entriesread = 0;
			int totalentries = 0;
			int resume_handle = 0;
			int nStructSize = Marshal.SizeOf(typeof(ShareInfo));
			IntPtr bufPtr = IntPtr.Zero;

			List<ShareInfo> lstShares = new List<ShareInfo>();

			StringBuilder server = new StringBuilder(pServer);
			// Level 2 asks for SHARE_INFO_2 records, which ShareInfo mirrors; UInt32.MaxValue as
			// the preferred length lets the API size one buffer for all entries.
			int ret = NetShareEnum(server, 2, ref bufPtr, UInt32.MaxValue, ref entriesread, ref totalentries, ref resume_handle);

			if (ret != 0)
				return new List<ShareInfo>();

			IntPtr current = bufPtr;
			for (int i = 0; i < entriesread; i++)
			{
				ShareInfo shi = (ShareInfo)Marshal.PtrToStructure(current, typeof(ShareInfo));
				lstShares.Add(shi);
				// The records sit back to back, so each step moves ahead by the marshalled struct
				// size.
				current = new IntPtr(current.ToInt64() + nStructSize);
			}
			int freeResult = NetApiBufferFree(bufPtr);
			LOG.DebugFormat(pg.ihs(121174), freeResult);
			return lstShares;
		}
	}
}
