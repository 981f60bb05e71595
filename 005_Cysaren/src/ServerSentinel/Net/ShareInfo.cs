/*
 * Managed mirror of the Win32 SHARE_INFO_2 record, filled by Marshal.PtrToStructure when shares
 * are listed and read through plain properties.
 */
using System;
using System.Runtime.InteropServices;

namespace Cysaren.ServerSentinel.Net
{
	#region SHARE_INFO_2
	/// <summary>
	/// Sequential layout with Unicode strings makes each string field marshal from a wide-character
	/// pointer. The private fields must keep this order and these types, because the native record
	/// is read field by field in this sequence.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public struct ShareInfo
	{
		private string netname;
		private UInt32 type;
		private string remark;
		private UInt32 permissions;
		private UInt32 max_uses;
		private UInt32 current_uses;
		private string path;
		private string password;

		/// <summary>
		/// Ordinary constructor.
		/// </summary>
		public ShareInfo(string pNetname, UInt32 pType, string pRemark,
		                 UInt32 pPermissions, UInt32 pMax_uses, UInt32 pCurrent_uses,
		                 string pPath, string pPassword)
			: this()
		{
			// Chaining to this() sets every field to its default first, which a struct needs
			// before its property setters may run.
			ShareName = pNetname;
			ShareType = pType;
			Remark = pRemark;
			Permissions = pPermissions;
			MaxUses = pMax_uses;
			CurrentUses = pCurrent_uses;
			Path = pPath;
			Password = pPassword;
		}

		public string ShareName
		{
			get { return netname; }
			set { netname = value; }
		}

		public UInt32 ShareType
		{
			get { return type; }
			set { type = value; }
		}

		public string Remark
		{
			get { return remark; }
			set { remark = value; }
		}

		public UInt32 Permissions
		{
			get { return permissions; }
			set { permissions = value; }
		}

		public UInt32 MaxUses
		{
			get { return max_uses; }
			set { max_uses = value; }
		}

		public UInt32 CurrentUses
		{
			get { return current_uses; }
			set { current_uses = value; }
		}

		public string Path
		{
			get { return path; }
			set { path = value; }
		}

		public string Password
		{
			get { return password; }
			set { password = value; }
		}
	}
	#endregion SHARE_INFO_2
}
