using System;
using System.Collections.Generic;


namespace Cysaren.ServerSentinel.Management.CIMV2 {
	[NamespaceAttribute("ROOT\\CIMV2")]
	public class Win32_Service: WmiWrapperBase {
		
		public  Win32_Service(System.Management.ManagementBaseObject pManagementObject,WmiSession pSession):base(pManagementObject,pSession) {
		}


		public bool AcceptPause {
			get {
				return (bool)this.GetValue(pg.ihs(76491));
			}
		}


		public bool AcceptStop {
			get {
				return (bool)this.GetValue(pg.ihs(76487));
			}
		}


		public string Caption {
			get {
				return (string)this.GetValue(pg.ihs(66618));
			}
		}


		public uint CheckPoint {
			get {
				return (uint)this.GetValue(pg.ihs(76508));
			}
		}


		public string CreationClassName {
			get {
				return (string)this.GetValue(pg.ihs(66552));
			}
		}


		public string Description {
			get {
				return (string)this.GetValue(pg.ihs(19364));
			}
		}


		public bool DesktopInteract {
			get {
				return (bool)this.GetValue(pg.ihs(76521));
			}
		}


		public string DisplayName {
			get {
				return (string)this.GetValue(pg.ihs(39526));
			}
		}


		public string ErrorControl {
			get {
				return (string)this.GetValue(pg.ihs(76537));
			}
		}


		public uint ExitCode {
			get {
				return (uint)this.GetValue(pg.ihs(76532));
			}
		}


		public DateTime InstallDate {
			get {
				return (DateTime)this.GetValue(pg.ihs(66319));
			}
		}


		[KeyAttribute]
		public string Name {
			get {
				return (string)this.GetValue(pg.ihs(19361));
			}
		}


		public string PathName {
			get {
				return (string)this.GetValue(pg.ihs(76419));
			}
		}


		public uint ProcessId {
			get {
				return (uint)this.GetValue(pg.ihs(21859));
			}
		}


		public uint ServiceSpecificExitCode {
			get {
				return (uint)this.GetValue(pg.ihs(76442));
			}
		}


		public string ServiceType {
			get {
				return (string)this.GetValue(pg.ihs(76450));
			}
		}


		public bool Started {
			get {
				return (bool)this.GetValue(pg.ihs(76478));
			}
		}


		public string StartMode {
			get {
				return (string)this.GetValue(pg.ihs(76470));
			}
		}


		public string StartName {
			get {
				return (string)this.GetValue(pg.ihs(76364));
			}
		}


		public ServiceState State {
			get {
				string enumData=((string)this.GetValue(pg.ihs(76378))).Replace(pg.ihs(22380),string.Empty);
				return (ServiceState)Enum.Parse(typeof(ServiceState),enumData);
			}
		}


		public string Status {
			get {
				return (string)this.GetValue(pg.ihs(41047));
			}
		}


		public string SystemCreationClassName {
			get {
				return (string)this.GetValue(pg.ihs(66065));
			}
		}


		public string SystemName {
			get {
				return (string)this.GetValue(pg.ihs(66105));
			}
		}


		public uint TagId {
			get {
				return (uint)this.GetValue(pg.ihs(76380));
			}
		}


		public uint WaitHint {
			get {
				return (uint)this.GetValue(pg.ihs(76374));
			}
		}


		public void StartService() {
			IDictionary<string,object> values=this.Session.InvokeMethod<Win32_Service>(this,pg.ihs(76397),null);
			uint result=(uint)values[pg.ihs(68159)];
			if(result!=0&&result!=10) {
				throw new InvalidOperationException(Win32_Service.GetErrorMessage(result));
			}
		}


		public void StopService() {
			IDictionary<string,object> values=this.Session.InvokeMethod<Win32_Service>(this,pg.ihs(76408),null);
			uint result=(uint)values[pg.ihs(68159)];
			if(result!=0&&result!=5) {
				throw new InvalidOperationException(Win32_Service.GetErrorMessage(result));
			}
		}


		public void PauseService() {
			IDictionary<string,object> values=this.Session.InvokeMethod<Win32_Service>(this,pg.ihs(76404),null);
			uint result=(uint)values[pg.ihs(68159)];
			if(result!=0&&result!=24) {
				throw new InvalidOperationException(Win32_Service.GetErrorMessage(result));
			}
		}


		public void ResumeService() {
			IDictionary<string,object> values=this.Session.InvokeMethod<Win32_Service>(this,pg.ihs(76295),null);
			uint result=(uint)values[pg.ihs(68159)];
			if(result!=0&&result!=10) {
				throw new InvalidOperationException(Win32_Service.GetErrorMessage(result));
			}
		}


		public uint InterrogateService() {
			IDictionary<string,object> values=this.Session.InvokeMethod<Win32_Service>(this,pg.ihs(76305),null);
			return (uint)values[pg.ihs(68159)];
		}


		public uint UserControlService(byte pControlCode) {
			IDictionary<string,object> values=new Dictionary<string,object>();
			values.Add(pg.ihs(76235),pControlCode);
			IDictionary<string,object> output=this.Session.InvokeMethod<Win32_Service>(this,pg.ihs(76326),values);
			return (uint)output[pg.ihs(68159)];
		}


		public static uint Create(WmiSession pWmiSession,bool pDesktopInteract,string pDisplayName,byte pErrorControl,string pLoadOrderGroup,string[] pLoadOrderGroupDependencies,string pName,string pPathName,string[] pServiceDependencies,byte pServiceType,string pStartMode,string pStartName,string pStartPassword) {
			IDictionary<string,object> values=new Dictionary<string,object>();
			values.Add(pg.ihs(76521),pDesktopInteract);
			values.Add(pg.ihs(39526),pDisplayName);
			values.Add(pg.ihs(76537),pErrorControl);
			values.Add(pg.ihs(76231),pLoadOrderGroup);
			values.Add(pg.ihs(76240),pLoadOrderGroupDependencies);
			values.Add(pg.ihs(19361),pName);
			values.Add(pg.ihs(76419),pPathName);
			values.Add(pg.ihs(76285),pServiceDependencies);
			values.Add(pg.ihs(76450),pServiceType);
			values.Add(pg.ihs(76470),pStartMode);
			values.Add(pg.ihs(76364),pStartName);
			values.Add(pg.ihs(76161),pStartPassword);
			IDictionary<string,object> output=pWmiSession.InvokeStaticMethod<Win32_Service>(pg.ihs(22117),values);
			return (uint)output[pg.ihs(68159)];
		}


		public uint Change(bool pDesktopInteract,string pDisplayName,byte pErrorControl,string pLoadOrderGroup,string[] pLoadOrderGroupDependencies,string pPathName,string[] pServiceDependencies,byte pServiceType,string pStartMode,string pStartName,string pStartPassword) {
			IDictionary<string,object> values=new Dictionary<string,object>();
			values.Add(pg.ihs(76521),pDesktopInteract);
			values.Add(pg.ihs(39526),pDisplayName);
			values.Add(pg.ihs(76537),pErrorControl);
			values.Add(pg.ihs(76231),pLoadOrderGroup);
			values.Add(pg.ihs(76240),pLoadOrderGroupDependencies);
			values.Add(pg.ihs(76419),pPathName);
			values.Add(pg.ihs(76285),pServiceDependencies);
			values.Add(pg.ihs(76450),pServiceType);
			values.Add(pg.ihs(76470),pStartMode);
			values.Add(pg.ihs(76364),pStartName);
			values.Add(pg.ihs(76161),pStartPassword);
			IDictionary<string,object> output=this.Session.InvokeMethod<Win32_Service>(this,pg.ihs(76179),values);
			return (uint)output[pg.ihs(68159)];
		}


		public uint ChangeStartMode(string pStartMode) {
			IDictionary<string,object> values=new Dictionary<string,object>();
			values.Add(pg.ihs(76470),pStartMode);
			IDictionary<string,object> output=this.Session.InvokeMethod<Win32_Service>(this,pg.ihs(76180),values);
			return (uint)output[pg.ihs(68159)];
		}


		public uint Delete() {
			IDictionary<string,object> values=this.Session.InvokeMethod<Win32_Service>(this,pg.ihs(81623),null);
			return (uint)values[pg.ihs(68159)];
		}


		public uint GetSecurityDescriptor(out WmiWrapperBase pDescriptor) {
			IDictionary<string,object> output=this.Session.InvokeMethod<Win32_Service>(this,pg.ihs(76196),null);
			pDescriptor=(WmiWrapperBase)output[pg.ihs(76110)];
			return (uint)output[pg.ihs(68159)];
		}


		public uint SetSecurityDescriptor(object pDescriptor) {
			IDictionary<string,object> values=new Dictionary<string,object>();
			values.Add(pg.ihs(76110),pDescriptor);
			IDictionary<string,object> output=this.Session.InvokeMethod<Win32_Service>(this,pg.ihs(76123),values);
			return (uint)output[pg.ihs(68159)];
		}
		static string GetErrorMessage(uint returnValue) {
			switch(returnValue) {
					case 1:
						return Cysaren.ServerSentinel.Resources.Win32_Service.kjb;
					case 2:
						return Cysaren.ServerSentinel.Resources.Win32_Service.kjm;
					case 3:
						return Cysaren.ServerSentinel.Resources.Win32_Service.kjs;
					case 4:
						return Cysaren.ServerSentinel.Resources.Win32_Service.kjt;
					case 5:
						return Cysaren.ServerSentinel.Resources.Win32_Service.kju;
					case 6:
						return Cysaren.ServerSentinel.Resources.Win32_Service.kjv;
					case 7:
						return Cysaren.ServerSentinel.Resources.Win32_Service.kjw;
					case 8:
						return Cysaren.ServerSentinel.Resources.Win32_Service.kjx;
					case 9:
						return Cysaren.ServerSentinel.Resources.Win32_Service.kjy;
					case 10:
						return Cysaren.ServerSentinel.Resources.Win32_Service.kjc;
					case 11:
						return Cysaren.ServerSentinel.Resources.Win32_Service.kjd;
					case 12:
						return Cysaren.ServerSentinel.Resources.Win32_Service.kje;
					case 13:
						return Cysaren.ServerSentinel.Resources.Win32_Service.kjf;
					case 14:
						return Cysaren.ServerSentinel.Resources.Win32_Service.kjg;
					case 15:
						return Cysaren.ServerSentinel.Resources.Win32_Service.kjh;
					case 16:
						return Cysaren.ServerSentinel.Resources.Win32_Service.kji;
					case 17:
						return Cysaren.ServerSentinel.Resources.Win32_Service.kjj;
					case 18:
						return Cysaren.ServerSentinel.Resources.Win32_Service.kjk;
					case 19:
						return Cysaren.ServerSentinel.Resources.Win32_Service.kjl;
					case 20:
						return Cysaren.ServerSentinel.Resources.Win32_Service.kjn;
					case 21:
						return Cysaren.ServerSentinel.Resources.Win32_Service.kjo;
					case 22:
						return Cysaren.ServerSentinel.Resources.Win32_Service.kjp;
					case 23:
						return Cysaren.ServerSentinel.Resources.Win32_Service.kjq;
					case 24:
						return Cysaren.ServerSentinel.Resources.Win32_Service.kjr;

					default:
						throw new System.ArgumentException(pg.ihs(76141));
			}
		}
	}
}
