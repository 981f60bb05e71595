/*
 * Opens an authenticated connection to the root of a UNC share through the Windows NetUseAdd call,
 * and removes it through NetUseDel. The constructor trims the given path to its server and share,
 * stores the credential parts, and connects at once. Dispose, or the finalizer if Dispose is never
 * called, disconnects the same root. Equality and hashing use path, user name and domain but not
 * the password.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Net;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Jam.Diagnostics.Logging;
namespace Cysaren.ServerSentinel.Net
{
	public class UncAccessWithCredentials : IDisposable
	{
		private static class NativeMethods
		{
		/// <summary>
		/// Sequential Unicode layout must match the native USE_INFO_2 record field for field,
		/// because NetUseAdd is called with level 2; the read-only fields stay at their defaults.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
			internal struct UseInfo2
			{
				private readonly string local;

				internal string remote;

				internal string password;
				private readonly uint status;

				internal UncAccessWithCredentials.NativeMethods.ResourceType assignmentType;
				private readonly uint refCount;

				internal uint useCount;

				internal string userName;

				internal string domainName;
			}
			internal enum ResourceType
			{
				Wildcard = -1,
				Disk,
				Printer,
				CharDevice,
				Ipc
			}
			internal enum ForceLevel
			{
				NoForce,
				Force,
				LotsOfForce
			}
			[DllImport("Netapi32.dll", EntryPoint="NetUseAdd", CharSet=CharSet.Unicode, SetLastError=true)]
			internal static extern uint NetUseAdd(string uncServerName, uint level, ref UncAccessWithCredentials.NativeMethods.UseInfo2 buffer, out uint parmError);
			[DllImport("Netapi32.dll", EntryPoint="NetUseDel", CharSet=CharSet.Unicode, SetLastError=true)]
			internal static extern uint NetUseDel(string uncServerName, string useName, uint forceCondition);
		}
		private readonly string uncPath;

		private readonly string userName;

		private readonly string password;

		private readonly string domain;
		private readonly ILog log = LogManager.GetLogger(typeof(UncAccessWithCredentials));
		public UncAccessWithCredentials(string pUncPath, NetworkCredential pCredential)
		{
			this.uncPath = UncAccessWithCredentials.GetShareRoot(pUncPath);
			this.userName = pCredential.UserName;
			this.password = pCredential.Password;
			this.domain = pCredential.Domain;
			this.Connect();
		}
		/// <summary>
		/// Splits on backslashes, dropping empty pieces, and keeps the first two, so
		/// \\srv\share\dir\a.txt gives srv and share, rebuilt as \\srv\share; a path with fewer
		/// than two pieces throws IndexOutOfRangeException.
		/// </summary>
		private static string GetShareRoot(string pUncPath)
		{
			string[] parts = pUncPath.Split(new char[]
			{
				'\\'
			}, StringSplitOptions.RemoveEmptyEntries);
			return string.Format(CultureInfo.InvariantCulture, "\\\\{0}\\{1}", new object[]
			{
				parts[0],
				parts[1]
			});
		}
		public void Connect()
		{
			UncAccessWithCredentials.NativeMethods.UseInfo2 useInfo = default(UncAccessWithCredentials.NativeMethods.UseInfo2);
			int errorCode = 0;
			try
			{
				useInfo.password = this.password;
				useInfo.userName = this.userName;
				useInfo.useCount = 1u;
				useInfo.domainName = this.domain;
				useInfo.assignmentType = UncAccessWithCredentials.NativeMethods.ResourceType.Disk;
				useInfo.remote = this.uncPath;
				uint parmError;
				// A null server name makes the connection from the local machine; zero and 1216
				// are both accepted, and any other result becomes a Win32Exception.
				int result = (int)UncAccessWithCredentials.NativeMethods.NetUseAdd(null, 2u, ref useInfo, out parmError);
				if (result != 0 && result != 1216)
				{
					throw new Win32Exception(result);
				}
			}
			catch (RuntimeWrappedException ex)
			{
				throw new UncAccessException(ex, (uint)errorCode);
			}
		}
		public void Disconnect()
		{
			int errorCode = 0;
			try
			{
				// Uses force level zero (NoForce); a non-zero result is logged rather than thrown.
				uint result = UncAccessWithCredentials.NativeMethods.NetUseDel(null, this.uncPath, 0u);
				errorCode = Marshal.GetLastWin32Error();
				if (result != 0u)
				{
					this.log.ErrorFormat("Network resource not deleted error code: [{0}]", new object[]
					{
						result
					});
				}
			}
			catch (RuntimeWrappedException ex)
			{
				throw new UncAccessException(ex, (uint)errorCode);
			}
		}
		/// <summary>
		/// Compares path, user name and domain with ordinal string equality; the password is
		/// ignored.
		/// </summary>
		protected bool Equals(UncAccessWithCredentials pOther)
		{
			bool result;
			if (!string.Equals(this.uncPath, pOther.uncPath))
			{
				result = false;
			}
			else
			{
				if (string.Equals(this.userName, pOther.userName))
				{
					result = string.Equals(this.domain, pOther.domain);
				}
				else
				{
					result = false;
				}
			}
			return result;
		}
		public override bool Equals(object pObj)
		{
			bool result;
			if (pObj == null)
			{
				result = false;
			}
			else
			{
				if (this == pObj)
				{
					result = true;
				}
				else
				{
					// The exact runtime type must match, so a subclass instance never equals a
					// base instance.
					if (pObj.GetType() != base.GetType())
					{
						result = false;
					}
					else
					{
						result = this.Equals((UncAccessWithCredentials)pObj);
					}
				}
			}
			return result;
		}
		public override int GetHashCode()
		{
			int hash = (this.uncPath != null) ? this.uncPath.GetHashCode() : 0;
			// Multiply-by-397 then XOR mixes the three fields in order; a null field contributes
			// zero.
			return (hash * 397 ^ ((this.userName == null) ? 0 : this.userName.GetHashCode())) * 397 ^ ((this.domain == null) ? 0 : this.domain.GetHashCode());
		}
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// Disconnects whether called from Dispose or the finalizer; each Dispose call issues
		/// another NetUseDel.
		/// </summary>
		protected virtual void Dispose(bool pDisposed)
		{
			this.Disconnect();
		}
		~UncAccessWithCredentials()
		{
			this.Dispose(false);
		}
	}
}
