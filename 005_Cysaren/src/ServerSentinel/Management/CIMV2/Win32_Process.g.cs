using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;


namespace Cysaren.ServerSentinel.Management.CIMV2 {
	[NamespaceAttribute("ROOT\\CIMV2")]
	public class Win32_Process: WmiWrapperBase {
		
		public  Win32_Process(System.Management.ManagementBaseObject pManagementObject,WmiSession pSession):base(pManagementObject,pSession) {
		}


		public string Caption {
			get {
				return (string)this.GetValue(pg.ihs(66618));
			}
		}


		public string CommandLine {
			get {
				return (string)this.GetValue(pg.ihs(22121));
			}
		}


		public string CreationClassName {
			get {
				return (string)this.GetValue(pg.ihs(66552));
			}
		}


		public DateTime CreationDate {
			get {
				return (DateTime)this.GetValue(pg.ihs(65628));
			}
		}


		public string CSCreationClassName {
			get {
				return (string)this.GetValue(pg.ihs(65647));
			}
		}


		public string CSName {
			get {
				return (string)this.GetValue(pg.ihs(65651));
			}
		}


		public string Description {
			get {
				return (string)this.GetValue(pg.ihs(19364));
			}
		}


		public string ExecutablePath {
			get {
				return (string)this.GetValue(pg.ihs(76152));
			}
		}


		public ushort ExecutionState {
			get {
				return (ushort)this.GetValue(pg.ihs(76041));
			}
		}


		[KeyAttribute]
		public string Handle {
			get {
				return (string)this.GetValue(pg.ihs(76058));
			}
		}


		public uint HandleCount {
			get {
				return (uint)this.GetValue(pg.ihs(76921));
			}
		}


		public DateTime InstallDate {
			get {
				return (DateTime)this.GetValue(pg.ihs(66319));
			}
		}


		public ulong KernelModeTime {
			get {
				return (ulong)this.GetValue(pg.ihs(76051));
			}
		}


		public uint MaximumWorkingSetSize {
			get {
				return (uint)this.GetValue(pg.ihs(76076));
			}
		}


		public uint MinimumWorkingSetSize {
			get {
				return (uint)this.GetValue(pg.ihs(76086));
			}
		}


		public string Name {
			get {
				return (string)this.GetValue(pg.ihs(19361));
			}
		}


		public string OSCreationClassName {
			get {
				return (string)this.GetValue(pg.ihs(75992));
			}
		}


		public string OSName {
			get {
				return (string)this.GetValue(pg.ihs(76012));
			}
		}


		public ulong OtherOperationCount {
			get {
				return (ulong)this.GetValue(pg.ihs(76005));
			}
		}


		public ulong OtherTransferCount {
			get {
				return (ulong)this.GetValue(pg.ihs(75913));
			}
		}


		public uint PageFaults {
			get {
				return (uint)this.GetValue(pg.ihs(75934));
			}
		}


		public uint PageFileUsage {
			get {
				return (uint)this.GetValue(pg.ihs(75947));
			}
		}


		public uint ParentProcessId {
			get {
				return (uint)this.GetValue(pg.ihs(75941));
			}
		}


		public uint PeakPageFileUsage {
			get {
				return (uint)this.GetValue(pg.ihs(75957));
			}
		}


		public ulong PeakVirtualSize {
			get {
				return (ulong)this.GetValue(pg.ihs(75867));
			}
		}


		public uint PeakWorkingSetSize {
			get {
				return (uint)this.GetValue(pg.ihs(75883));
			}
		}


		public uint Priority {
			get {
				return (uint)this.GetValue(pg.ihs(61233));
			}
		}


		public ulong PrivatePageCount {
			get {
				return (ulong)this.GetValue(pg.ihs(75896));
			}
		}


		public uint ProcessId {
			get {
				return (uint)this.GetValue(pg.ihs(21859));
			}
		}


		public uint QuotaNonPagedPoolUsage {
			get {
				return (uint)this.GetValue(pg.ihs(75791));
			}
		}


		public uint QuotaPagedPoolUsage {
			get {
				return (uint)this.GetValue(pg.ihs(75792));
			}
		}


		public uint QuotaPeakNonPagedPoolUsage {
			get {
				return (uint)this.GetValue(pg.ihs(75812));
			}
		}


		public uint QuotaPeakPagedPoolUsage {
			get {
				return (uint)this.GetValue(pg.ihs(75713));
			}
		}


		public ulong ReadOperationCount {
			get {
				return (ulong)this.GetValue(pg.ihs(75753));
			}
		}


		public ulong ReadTransferCount {
			get {
				return (ulong)this.GetValue(pg.ihs(75774));
			}
		}


		public uint SessionId {
			get {
				return (uint)this.GetValue(pg.ihs(75660));
			}
		}


		public string Status {
			get {
				return (string)this.GetValue(pg.ihs(41047));
			}
		}


		public DateTime TerminationDate {
			get {
				return (DateTime)this.GetValue(pg.ihs(75674));
			}
		}


		public uint ThreadCount {
			get {
				return (uint)this.GetValue(pg.ihs(76641));
			}
		}


		public ulong UserModeTime {
			get {
				return (ulong)this.GetValue(pg.ihs(75690));
			}
		}


		public ulong VirtualSize {
			get {
				return (ulong)this.GetValue(pg.ihs(75685));
			}
		}


		public string WindowsVersion {
			get {
				return (string)this.GetValue(pg.ihs(75697));
			}
		}


		public ulong WorkingSetSize {
			get {
				return (ulong)this.GetValue(pg.ihs(75586));
			}
		}


		public ulong WriteOperationCount {
			get {
				return (ulong)this.GetValue(pg.ihs(75603));
			}
		}


		public ulong WriteTransferCount {
			get {
				return (ulong)this.GetValue(pg.ihs(75623));
			}
		}


		public static uint Create(WmiSession pWmiSession,string pCommandLine,string pCurrentDirectory,object pProcessStartupInformation) {
			IDictionary<string,object> values=new Dictionary<string,object>();
			values.Add(pg.ihs(22121),pCommandLine);
			values.Add(pg.ihs(22142),pCurrentDirectory);
			values.Add(pg.ihs(75636),pProcessStartupInformation);
			IDictionary<string,object> output=pWmiSession.InvokeStaticMethod<Win32_Process>(pg.ihs(22117),values);
			uint result=(uint)output[pg.ihs(68159)];
			if(result==2||result==3) {
				Marshal.ThrowExceptionForHR(unchecked((int)0x80070005));
			}
			if(result==8) {
				Marshal.ThrowExceptionForHR(unchecked((int)0x8000FFFF));
			}
			if(result==9) {
				Marshal.ThrowExceptionForHR(unchecked((int)0x80070003));
			}
			if(result==21) {
				Marshal.ThrowExceptionForHR(unchecked((int)0x80070057));
			}
			return (uint)output[pg.ihs(21859)];
		}


		public uint Terminate(uint pReason) {
			IDictionary<string,object> values=new Dictionary<string,object>();
			values.Add(pg.ihs(28063),pReason);
			IDictionary<string,object> output=this.Session.InvokeMethod<Win32_Process>(this,pg.ihs(21848),values);
			return (uint)output[pg.ihs(68159)];
		}


		public uint GetOwner(out string pDomain,out string pUser) {
			IDictionary<string,object> output=this.Session.InvokeMethod<Win32_Process>(this,pg.ihs(75538),null);
			pUser=(string)output[pg.ihs(81253)];
			pDomain=(string)output[pg.ihs(80927)];
			return (uint)output[pg.ihs(68159)];
		}


		public uint GetOwnerSid(out string pSid) {
			IDictionary<string,object> output=this.Session.InvokeMethod<Win32_Process>(this,pg.ihs(75561),null);
			pSid=(string)output[pg.ihs(75557)];
			return (uint)output[pg.ihs(68159)];
		}


		public uint SetPriority(int pPriority) {
			IDictionary<string,object> values=new Dictionary<string,object>();
			values.Add(pg.ihs(61233),pPriority);
			IDictionary<string,object> output=this.Session.InvokeMethod<Win32_Process>(this,pg.ihs(75577),values);
			return (uint)output[pg.ihs(68159)];
		}


		public uint AttachDebugger() {
			IDictionary<string,object> output=this.Session.InvokeMethod<Win32_Process>(this,pg.ihs(75573),null);
			return (uint)output[pg.ihs(68159)];
		}


		public uint GetAvailableVirtualSize(out ulong pAvailableVirtualSize) {
			IDictionary<string,object> output=this.Session.InvokeMethod<Win32_Process>(this,pg.ihs(75462),null);
			pAvailableVirtualSize=(ulong)output[pg.ihs(75502)];
			return (uint)output[pg.ihs(68159)];
		}
	}
}
