/*
 * Groups a session's security state: the local authoritative engine, remote engines per endpoint
 * learned from replies in Security.DecodeMessage, and the trap users a Manager searches.
 */
using System;
using System.Net;
using System.Text;
using System.Xml.Serialization;
using System.Security.Cryptography;
using Briderix.Snmp.SimpleType;
using Briderix.Snmp;
using System.Net.Sockets;

namespace Briderix.Snmp {
	[Serializable()]
	public class SessionSecurity { 
		public AuthoritativeEngine AuthoritativeEngine;
		public SafeDictionary<System.Net.IPEndPoint, Engine> EngineCache = new SafeDictionary<System.Net.IPEndPoint, Engine>();
		public TrapUserList TrapUsers = new TrapUserList();

		public SessionSecurity() {
			// The default engine id is the ASCII bytes of a fixed string, so every session built
			// this way shares one id.
			AuthoritativeEngine = new AuthoritativeEngine(Encoding.ASCII.GetBytes("Briderix.PowerSNMP"));
		}

		public SessionSecurity(byte[] id) {
			AuthoritativeEngine = new AuthoritativeEngine(id);
		}
	}
}
