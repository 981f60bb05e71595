/*
 * Decides whether this component may run in the current process by looking at the host and the
 * loaded assemblies. At design time it stores a developer key, or a new 7-day trial key, when the
 * license compiler is loaded. At runtime CheckLicense classifies the host with GetEnvironment,
 * FindLicense pulls a key out of the ".licenses" resources of the entry assembly or another loaded
 * assembly, and ValidateLicenseKey accepts it, warns, or throws. COM hosts use a separate
 * ".license" file bound to the start of the host executable by a SHA-1 hash. Messages always go to
 * the event log and, no more than once every five minutes through shared static state, to a dialog
 * or web page; an accepted check stores LastCheckTicks so checks in the next ten days are skipped.
 */
using System;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.ComponentModel;
using Briderix.Snmp;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections;
using Microsoft.Win32;
using Licensing;

namespace Briderix.Common
{
	/// <summary>
	/// Only static members; the private constructor below keeps anything from creating an instance.
	/// </summary>
	internal class LicenseManager
	{
		/// <summary>
		/// Host kinds that choose where keys are searched and how messages are shown. Inside this
		/// class the name hides System.Environment, which is why Version and UserInteractive are
		/// written with the full System.Environment prefix.
		/// </summary>
		enum Environment
		{
			LicDev,
			AppDev,
			AppRun,
			WebDev,
			WebRun,
			Test,
			CF,
			PowerShell,
			Com,
		}

		/// <summary>
		/// DateTime.Now ticks of the last accepted check. It starts at 0, so the first CheckLicense
		/// call always validates, because the current tick count is far larger than ten days.
		/// </summary>
		internal static long LastCheckTicks = 0L;
		private const string LicenseRegistryKey = "SOFTWARE\\Briderix\\PowerTCP\\License";
		private const string LicenseRegistryKeyWow64 = "SOFTWARE\\Wow6432Node\\Briderix\\PowerTCP\\License";
		/// <summary>
		/// ValidateComLicenseFile and SaveRuntimeLicense both hash this many leading bytes, so they
		/// must agree or a freshly written license file would never match.
		/// </summary>
		private const int HashedByteCount = 50000; // Number of first bytes to read for COM license validation.
		/// <summary>
		/// The timer fires this often, but ReportMessage only shows a dialog if five minutes have
		/// passed since the last one, so the event log receives more entries than the user sees
		/// dialogs.
		/// </summary>
		private const int ReminderInterval = 60000; // 1 minute in milliseconds
		private const string ContactInfo = "\r\nFor licensing or support queries, please contact Contoso at support@contoso.example or 555.010.0100";

		/// <summary>
		/// Shared state for the COM reminder: the text to repeat, its timer, and the time the last
		/// message was displayed. lastMessageTime starts as DateTime.MinValue, so the first message
		/// is always shown.
		/// </summary>
		private static string reminderMessage;
		private static System.Windows.Forms.Timer reminderTimer;
		private static DateTime lastMessageTime;

		private LicenseManager()
		{
		}

		/// <summary>
		/// The loop does not break, so the key is saved once for each loaded assembly whose name
		/// starts with "lc,". Design-time use never reaches runtime validation.
		/// </summary>
		internal static void CheckLicense(Type o)
		{
			if (System.ComponentModel.LicenseManager.UsageMode == LicenseUsageMode.Designtime)
			{
				foreach (Assembly p in AppDomain.CurrentDomain.GetAssemblies())
				{
					if (p.FullName.StartsWith("lc,", StringComparison.OrdinalIgnoreCase))
					{
						// The license compiler is running, save the license key.
						SaveDesignTimeLicenseKey();
					}
				}

				return;
			}

			// No check needed within 10 days of the last one.
			if (DateTime.Now.Ticks - LicenseManager.LastCheckTicks < (10 * TimeSpan.TicksPerDay))
			{
				return;
			}

			ValidateRuntimeLicense(o);
		}

		[System.Security.SecuritySafeCritical]
		private static bool CheckComLicense(Type o)
		{
			if (Process.GetCurrentProcess().ProcessName.Equals("vb6",
				StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}

			if (ValidateComLicenseFile(o))
			{
				// Validated a COM license sitting next to the assembly.
				return true;
			}

			if (IsDeveloperLicenseInstalled())
			{
				SaveRuntimeLicense(Process.GetCurrentProcess().MainModule.FileName);
			}
			else
			{
				StringBuilder s = new StringBuilder();
				s.Append(Thankyou);

				s.Append("COM license file [" +
					Path.GetFileName(GetComLicensePath()) + "] not found.\r\n\r\n"
					+ "Please run: <BriderixComLC.exe "
					+ Path.GetFileName(GetAssemblyPath(
						Assembly.GetExecutingAssembly())) + " "
					+ Path.GetFileName(Process.GetCurrentProcess().MainModule.FileName) + ">\r\n"
					+ "and deploy the generated license file " +
					"with your application.\r\n\r\n" +
					"Trial licenses are valid for 7 days.");

				// The reminder shows the message at once and then repeatedly on the UI timer, even
				// though the throw below stops this call.
				StartComReminder(s.ToString());

				throw new BriderixLicenseException(s.ToString());
			}

			return true;
		}

		/// <summary>
		/// true returns an encryptor and false a decryptor, both using the same fixed key and IV.
		/// TripleDES accepts only a 16- or 24-byte key and an 8-byte IV, so both strings must keep
		/// those byte lengths.
		/// </summary>
		private static ICryptoTransform CreateCryptoTransform(bool o)
		{
			using (TripleDESCryptoServiceProvider tripleDES =
				new TripleDESCryptoServiceProvider())
			{
				byte[] key = Encoding.ASCII.GetBytes("PLACEHOLDER_KEY!");
				byte[] iv = Encoding.ASCII.GetBytes("IV_PLACE");

				if (o)
				{
					return tripleDES.CreateEncryptor(key, iv);
				}
				else
				{
					return tripleDES.CreateDecryptor(key, iv);
				}
			}
		}

		/// <summary>
		/// Base64-decodes the input, decrypts it with a single CryptoStream.Read into a buffer the
		/// size of the Base64 text, which is always longer than the ciphertext, and decodes the
		/// bytes that were read as ASCII.
		/// </summary>
		private static string Decrypt(string o)
		{
			ICryptoTransform desDecrypt = CreateCryptoTransform(false);

			using (MemoryStream inStream = new MemoryStream(Convert.FromBase64String(o)))
			{
				CryptoStream encrypt = new CryptoStream(inStream, desDecrypt, CryptoStreamMode.Read);

				byte[] cipherBytes = new byte[o.Length];
				int bytesRead = encrypt.Read(cipherBytes, 0, cipherBytes.Length);
				return Encoding.ASCII.GetString(cipherBytes, 0, bytesRead);
			}
		}

		/// <summary>
		/// Reads the encrypted install time, stored under the product name, from the native
		/// registry path and then from the 32-bit path. Callers read a result with zero ticks as
		/// "not installed"; this happens when the value is missing, or on any error, because the
		/// catch below returns it.
		/// </summary>
		private static DateTime GetInstallDate()
		{
			try
			{
				RegistryKey k = Registry.LocalMachine.OpenSubKey(LicenseRegistryKey);
				string c = null;

				if (k != null)
				{
					c = k.GetValue(LicenseManager.GetProductName()) as string;
					k.Close();
				}

				if (c == null)
				{
					k = Registry.LocalMachine.OpenSubKey(LicenseRegistryKeyWow64);
					c = k.GetValue(LicenseManager.GetProductName()) as string;
					k.Close();
				}

				if (c == null)
				{
					return new DateTime(0);
				}

				string b = Decrypt(c);

				// The decrypted text is a decimal tick count; for example "638000000000000000"
				// becomes a DateTime holding exactly that many ticks.
				return new DateTime(Convert.ToInt64(b, CultureInfo.InvariantCulture));
			}
			catch (Exception)
			{
				// Exception (key is corrupt or missing)
				return new DateTime(0);
			}
		}

		/// <summary>
		/// Checks the loaded assemblies in load order, and the first assembly name that matches any
		/// prefix decides, so the order of the tests inside the loop matters when one assembly
		/// could match several. LicDev, CF and Com are never returned here; callers pass Com
		/// themselves.
		/// </summary>
		private static Environment GetEnvironment()
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (a.FullName.StartsWith("vshost", StringComparison.OrdinalIgnoreCase))
				{
					return Environment.AppDev;
				}

				if (a.FullName.StartsWith("webdev.webhost", StringComparison.OrdinalIgnoreCase))
				{
					return Environment.WebDev;
				}

				if (a.FullName.StartsWith("app_web", StringComparison.OrdinalIgnoreCase) ||
					a.FullName.StartsWith("app_code", StringComparison.OrdinalIgnoreCase) ||
					a.FullName.StartsWith("app_global", StringComparison.OrdinalIgnoreCase) ||
					a.FullName.StartsWith("system.web.services", StringComparison.OrdinalIgnoreCase) ||
					a.FullName.StartsWith("Microsoft.WindowsAzure.ServiceRuntime", StringComparison.OrdinalIgnoreCase))
				{
					return Environment.WebRun;
				}

				if (a.FullName.StartsWith("powershell_ise", StringComparison.OrdinalIgnoreCase) ||
					a.FullName.StartsWith("microsoft.powershell.consolehost", StringComparison.OrdinalIgnoreCase))
				{
					return Environment.PowerShell;
				}

				if (a.FullName.StartsWith("microsoft.visualstudio.qualitytools.", StringComparison.OrdinalIgnoreCase) ||
					a.FullName.StartsWith("nunit.core", StringComparison.OrdinalIgnoreCase))
				{
					return Environment.Test;
				}
			}

			return Environment.AppRun;
		}

		/// <summary>
		/// Keys saved in the design-time license context under EmbeddedLicense are what
		/// ReadEmbeddedLicense later finds in the compiled resource, by looking for that type's
		/// full name.
		/// </summary>
		private static void SaveDesignTimeLicenseKey()
		{
			System.ComponentModel.LicenseManager.CurrentContext.SetSavedLicenseKey(typeof(EmbeddedLicense), GetDeveloperLicenseKey());
		}

		/// <summary>
		/// FindLicense sets t to true when the key came from an assembly other than the entry
		/// assembly, and sets l to the file name of the last assembly it examined.
		/// ValidateLicenseKey uses both.
		/// </summary>
		private static void ValidateRuntimeLicense(Type o)
		{
			// At runtime, run the standard licensing check.

			Environment c = GetEnvironment();
			bool t = false;
			string l = string.Empty;

			string k = FindLicense(o, c, ref t, ref l);

			ValidateLicenseKey(k, o, c, t, l);
		}

		/// <summary>
		/// m is set before each resource is read, so the caller learns the last assembly examined
		/// even when no key is found. Any failure, such as a dynamic assembly rejected by
		/// GetAssemblyPath or an unreadable resource, is swallowed and yields null so the scan can
		/// go on.
		/// </summary>
		private static string FindLicenseInAssembly(Type o, Assembly a, ref string m)
		{
			try
			{
				FileInfo t = new FileInfo(GetAssemblyPath(a));
				List<Stream> e = GetLicenseResourceStreams(t.Name, a);

				foreach (Stream r in e)
				{
					m = t.Name;

					string s = ReadEmbeddedLicense(o, t.Name, r);

					if (s != null)
					{
						return s;
					}
				}
			}
			catch
			{
				// Proceed to the next assembly.
			}

			return null;
		}

		/// <summary>
		/// Returns the key from the first assembly, in load order, that has one; q ends up holding
		/// the name of the last assembly examined.
		/// </summary>
		private static string FindLicenseInDomain(Type o, ref string q)
		{
			// Returns the first embedded license found in any loaded assembly.

			foreach (Assembly p in AppDomain.CurrentDomain.GetAssemblies())
			{
				string s = FindLicenseInAssembly(o, p, ref q);

				if (s != null)
				{
					return s;
				}
			}

			return null;
		}

		/// <summary>
		/// Calls the handler directly so the message appears at once. Stop on a timer that has not
		/// started yet does nothing, and Start then begins the one-minute interval. A Windows Forms
		/// timer raises Tick only through the creating thread's message loop.
		/// </summary>
		private static void StartComReminder(string m)
		{
			LicenseManager.reminderMessage = m;

			LicenseManager.reminderTimer = new System.Windows.Forms.Timer();
			LicenseManager.reminderTimer.Tick += new System.EventHandler(OnReminderTick);
			LicenseManager.reminderTimer.Interval = LicenseManager.ReminderInterval;

			OnReminderTick(null, null);
		}

		/// <summary>
		/// Stopping before the modal dialog keeps ticks from piling up while it is open, and
		/// restarting afterwards measures the next interval from when the dialog closes.
		/// </summary>
		private static void OnReminderTick(object o, System.EventArgs p)
		{
			LicenseManager.reminderTimer.Stop();

			ReportMessage(LicenseManager.reminderMessage, Environment.Com,
				EventLogEntryType.Error, true, true);

			LicenseManager.reminderTimer.Start();
		}

		[System.Security.SecuritySafeCritical]
		private static bool ValidateComLicenseFile(Type o)
		{
			string m;

			// Validates a SHA license issued by BriderixComLC.exe.

			try
			{
				using (FileStream fs = new FileStream(GetComLicensePath(), FileMode.Open))
				{
					using (StreamReader sr = new StreamReader(fs))
					{
						using (FileStream ms = new FileStream(Process.GetCurrentProcess(
							).MainModule.FileName, FileMode.Open, FileAccess.Read))
						{
							using (BinaryReader br = new BinaryReader(ms))
							{
								using (SHA1CryptoServiceProvider sha =
									new SHA1CryptoServiceProvider())
								{
									byte[] sha1 = sha.ComputeHash(
											br.ReadBytes(LicenseManager.HashedByteCount));

									// Throw away the name comment.
									sr.ReadLine();

									byte[] license =
										Convert.FromBase64String(sr.ReadLine());

									m = sr.ReadLine();

									// Verify the hash of the first bytes of the executable
									// matches the license.

									for (int i = 0; i < sha1.Length; i++)
									{
										if (sha1[i] != license[i])
										{
											File.Delete(GetComLicensePath());

											var msg = new System.Text.StringBuilder();
											msg.Append("COM license file [" +
												Path.GetFileName(GetComLicensePath()) +
												"] out of date.\r\n\r\nIt has been removed.");

											ReportMessage(msg.ToString(), Environment.Com,
												EventLogEntryType.Information, true, true);

											return false;
										}
									}
								}
							}
						}
					}
				}
			}
			catch
			{
				return false;
			}

			// SHA license verified; validate license string.

			try
			{
				// The key is checked as a COM host with t false, so no extended-distribution check
				// runs, and an expired trial message asks for a new license file instead of a
				// rebuild.
				ValidateLicenseKey(m, o, Environment.Com, false,
					Path.GetFileName(
					Process.GetCurrentProcess().MainModule.FileName));

				return true;
			}
			catch (Exception)
			{
				// Invalid license.
				File.Delete(GetComLicensePath());
				return false;
			}
		}

		/// <summary>
		/// Writes the three-line format that ValidateComLicenseFile reads. The first line says
		/// "trial" when the key starts with "T", the prefix GetDeveloperLicenseKey gives trial
		/// keys. GetDeveloperLicenseKey may show dialogs or throw after the output file has already
		/// been opened. Returns the path that was written.
		/// </summary>
		private static string SaveRuntimeLicense(string appPath)
		{
			using (SHA1CryptoServiceProvider sha = new SHA1CryptoServiceProvider())
			{
				using (FileStream fsrc = new FileStream(appPath,
					FileMode.Open, FileAccess.Read))
				{
					using (BinaryReader bsrc = new BinaryReader(fsrc))
					{
						using (FileStream fdst = new FileStream(GetComLicensePath(appPath),
							FileMode.Create))
						{
							using (StreamWriter swdst = new StreamWriter(fdst))
							{
								string l = LicenseManager.GetDeveloperLicenseKey();

								byte[] sha1 = sha.ComputeHash(bsrc.ReadBytes(HashedByteCount));

								// Save COM license.

								if (l.StartsWith("T",
									StringComparison.Ordinal))
								{
									swdst.WriteLine(
										GetProductName() +
										" COM interface trial license for " +
										Path.GetFileName(appPath)
										);
								}
								else
								{
									swdst.WriteLine(
									GetProductName() +
									" COM interface runtime license for " +
									Path.GetFileName(appPath)
									);
								}

								swdst.WriteLine(Convert.ToBase64String(sha1));
								swdst.WriteLine(l);

								return GetComLicensePath(appPath);
							}
						}
					}
				}
			}
		}

		[System.Security.SecuritySafeCritical]
		private static string GetComLicensePath()
		{
			string processFileName = Process.GetCurrentProcess().MainModule.FileName;

			string processDir = Path.GetDirectoryName(processFileName);

			String processName = Process.GetCurrentProcess().ProcessName;

			string licenseName =
				Path.GetFileName(Assembly.GetExecutingAssembly().Location);

			string realPath = Path.ChangeExtension(processDir + "\\" + licenseName,
				processName + ".license");

			return realPath;
		}

		/// <summary>
		/// Builds the same kind of name from an explicit executable path, using that file's name
		/// without its extension. For dir\host.exe the result is dir\Foo.host.license, which
		/// matches the overload above when the process name equals that name.
		/// </summary>
		private static string GetComLicensePath(string p)
		{
			string realFileNameWithoutExtension = Path.GetFileNameWithoutExtension(p);

			string realPath =
				Path.ChangeExtension(Path.GetDirectoryName(p) + "\\"
				+ Path.GetFileName(Assembly.GetExecutingAssembly().Location),
				realFileNameWithoutExtension + ".license");

			return realPath;
		}

		/// <summary>
		/// Expects the resource to deserialize to an object array whose element 1 is a Hashtable
		/// with string keys. Returns the value of the first key that contains EmbeddedLicense's
		/// full name; Hashtable order is unspecified. A different shape throws, and
		/// FindLicenseInAssembly swallows that.
		/// </summary>
		private static string ReadEmbeddedLicense(Type o, string m, Stream s)
		{
			BinaryFormatter d = new BinaryFormatter();

			object[] k = d.Deserialize(s) as object[];

			// Assume Hashtable member 1

			if (!(k[1] is Hashtable))
			{
				throw new LicenseException(o, null,
					"Serialized license is not a Hashtable.");
			}

			Hashtable t = k[1] as Hashtable;

			foreach (string r in t.Keys)
			{
				if (r.Contains(typeof(EmbeddedLicense).FullName))
				{
					// There is an embedded license.
					return t[r] as string;
				}
			}

			return null;
		}

		/// <summary>
		/// Search order: the entry assembly, which can be null, for example when hosted from
		/// unmanaged code; then, for web, test and PowerShell hosts, all loaded assemblies; then
		/// all loaded assemblies for every host. Only a key found in that last pass sets t, so web,
		/// test and PowerShell keys found in the second pass are not flagged.
		/// </summary>
		private static string FindLicense(Type o, Environment c, ref bool t, ref string l)
		{
			string m = null;

			Assembly f = Assembly.GetEntryAssembly();

			// Preference 1 is to read from the entry assembly.

			if (f != null)
			{
				m = FindLicenseInAssembly(o, f, ref l);
			}

			if (m == null)
			{
				switch (c)
				{
					case Environment.WebDev:
					case Environment.WebRun:
					case Environment.Test:
					case Environment.PowerShell:

						m = FindLicenseInDomain(o, ref l);

						break;
				}
			}

			if (m == null)
			{
				// Look at the license resources of all loaded assemblies.

				m = FindLicenseInDomain(o, ref l);

				if (m != null)
				{
					// Not found in the entry assembly.

					t = true;
				}
			}

			return m;
		}

		/// <summary>
		/// Every message is written to the event log. Showing it to the user is limited to once
		/// every five minutes across all messages. The timestamp is updated even when a
		/// non-interactive process then shows nothing. The icon follows the entry type: Error shows
		/// Hand, Warning shows Exclamation, and anything else shows Asterisk.
		/// </summary>
		private static void ReportMessage(string m, Environment c, EventLogEntryType t, bool i, bool s)
		{
			WriteEventLog(m, t);

			TimeSpan r = DateTime.Now.Subtract(LicenseManager.lastMessageTime);

			if (r.TotalMinutes > 5)
			{
				LicenseManager.lastMessageTime = DateTime.Now;

				if (c == Environment.WebRun)
				{
					WriteWebMessage(m);
				}
				else
				{
					// Dialog option for component running in UI process.
					if (!IsNonInteractive())
					{
						if (t == EventLogEntryType.Error)
						{
							ShowMessage(m, MessageBoxIcon.Hand, i, s);
						}
						else if (t == EventLogEntryType.Warning)
						{
							ShowMessage(m, MessageBoxIcon.Exclamation, i, s);
						}
						else
						{
							ShowMessage(m, MessageBoxIcon.Asterisk, i, s);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns true when a loaded assembly name starts with either the service-process or the
		/// web-services prefix, or when the process is not user-interactive. The interactive test
		/// runs inside the loop, so it applies only once at least one assembly has been checked.
		/// </summary>
		private static bool IsNonInteractive()
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (a.FullName.StartsWith("system.serviceprocess",
						StringComparison.OrdinalIgnoreCase) ||
					a.FullName.StartsWith("system.web.services",
						StringComparison.OrdinalIgnoreCase) ||
					!System.Environment.UserInteractive)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Binds the System.Web 2.0 types by name at runtime, so this assembly needs no
		/// compile-time reference to them. It reads HttpContext.Current and its Request.Url.
		/// </summary>
		private static void WriteWebMessage(string m)
		{
			Type h = Type.GetType(
				"System.Web.X, System.Web, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a"
				.Replace("X", "HttpContext"));
			Type q = Type.GetType(
				"System.Web.X, System.Web, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a"
				.Replace("X", "HttpRequest"));
			Type p = Type.GetType(
				"System.Web.X, System.Web, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a"
				.Replace("X", "HttpResponse"));

			object hc = h.InvokeMember("Current", BindingFlags.Static | BindingFlags.Public
				| BindingFlags.GetProperty, null, null, null, CultureInfo.InvariantCulture);

			object oHttpRequest = h.InvokeMember("Request", BindingFlags.Instance |
				BindingFlags.Public | BindingFlags.GetProperty, null, hc,
				null, CultureInfo.InvariantCulture);

			object oHttpResponse = h.InvokeMember("Response", BindingFlags.Instance
				| BindingFlags.Public | BindingFlags.GetProperty,
				null, hc, null, CultureInfo.InvariantCulture);

			Uri u = q.InvokeMember("Url", BindingFlags.Instance | BindingFlags.Public
				| BindingFlags.GetProperty, null, oHttpRequest, null,
				CultureInfo.InvariantCulture) as Uri;

			// Web services only log the message.

			if (u.AbsolutePath.IndexOf(".asmx",
					StringComparison.OrdinalIgnoreCase) != -1)
			{
				WriteEventLog(m, EventLogEntryType.Warning);
			}
			else
			{
				// Escapes single quotes and CRLF pairs so the text fits inside a quoted JavaScript
				// string; for example, it's becomes it\'s, and a line break becomes the two
				// characters \r followed by \n.
				p.InvokeMember("Write", BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.Public, null,
					oHttpResponse, new string[] { "<script language='javascript'>alert('" + m.Replace("'", @"\'")
						.Replace("\r\n", @"\r\n") + "');</script>" }, CultureInfo.InvariantCulture);
			}
		}

		/// <summary>
		/// Tries this product's own event source first, then the ".NET Runtime" source with event
		/// ID 1000. Writing to a source that does not exist yet needs rights to create it. If both
		/// writes fail, the message is dropped without error.
		/// </summary>
		private static void WriteEventLog(string m, EventLogEntryType c)
		{
			try
			{
				// Uses the event log if the process has permission.

				System.Diagnostics.EventLog.WriteEntry(
					"Briderix Components", m, c);
			}
			catch
			{
				try
				{
					System.Diagnostics.EventLog.WriteEntry(
						".NET Runtime", m, c, 1000);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Shows the message modally. Any failure to build or show the form is swallowed, so a
		/// display problem never changes the licensing outcome.
		/// </summary>
		private static void ShowMessage(string m, MessageBoxIcon t, bool i, bool gd)
		{
			try
			{
				using (LicenseMessageForm f = new LicenseMessageForm(m, t, GetConfiguration(), i, gd))
				{
					f.ShowDialog();
				}
			}
			catch
			{

			}
		}

		/// <summary>
		/// If the developer license loads, the method logs and returns its key. Otherwise a
		/// non-interactive process gets an exception. An interactive process falls back to the
		/// install-date trial: not installed, or an install date in the future, throws; more than
		/// 30 days throws; anything else shows the remaining days and returns a 7-day trial key.
		/// </summary>
		private static string GetDeveloperLicenseKey()
		{
			StringBuilder m = new StringBuilder();
			m.AppendLine(Thankyou);

			try
			{
				DeveloperLicense me = new DeveloperLicense(Assembly.GetExecutingAssembly());

				m.Append("License key added as a licensed resource on " +
					DateTime.Now.ToString() + ".");

				WriteEventLog(m.ToString(), EventLogEntryType.Information);

				return me.GetLicenseKey();
			}
			catch
			{
				// Developer license missing or corrupted.
				if (IsNonInteractive())
				{
					throw new BriderixLicenseException(GetProductName() + " is not licensed for deployment. A developer license is required for building assemblies under compilation environments without a UI.");
				}
				else
				{
					DateTime installDate = GetInstallDate();

					DateTime n = DateTime.Now;
					TimeSpan d = n.Subtract(installDate);

					// Zero ticks means GetInstallDate found no readable install time; a negative
					// span means the stored time lies in the future.
					if (installDate.Ticks == 0 || d.TotalDays < 0)
					{
						String msg = @"This product is not currently installed, a free trial can be downloaded";

						m.AppendLine();
						m.Append(msg);
						m.AppendLine(@" using the 'Download Trial' link below.");

						m.Append(ContactInfo);

						ShowMessage(m.ToString(), MessageBoxIcon.Hand, true, true);

						throw new BriderixLicenseException(msg + " from: " + LicenseMessageForm.GetTrialUrl(GetConfiguration()));
					}
					else if (d.TotalDays > 30)
					{
						m.Append("Your 30-day trial development period has expired.");
						m.AppendLine();
						m.AppendLine();
						m.AppendLine(@"A development license is required to continue using this product and can be purchased using the 'Purchase License' link below.");

						m.Append(ContactInfo);

						ShowMessage(m.ToString(), MessageBoxIcon.Hand, false, true);

						WriteEventLog(m.ToString(), EventLogEntryType.Information);

						throw new BriderixLicenseException("Your 30-day trial development period has" +
							" expired. A development license is required to continue using this product" +
							" and can be purchased from: " + LicenseMessageForm.GetPurchaseUrl(GetConfiguration()) +
							"\r\n" +
							ContactInfo);
					}

					// Example: 12.4 days since install truncates to 12, which gives "18 day(s)
					// remaining".
					string left = "\r\nYour trial development period has " + (30 - (int)d.TotalDays).ToString() + " day(s) remaining. A 7-day trial runtime license has been embedded into your compiled application.";

					m.AppendLine(left);

					// For one specific product name only, adds advice to avoid getting one message
					// per control type.
					if (GetProductName() == "PowerWEB LiveControls for ASP.NET")
					{
						// Otherwise, each type of LiveControl will
						// yield a message.

						m.AppendLine(
"\r\nTo prevent this message from appearing for each type of LiveControl in the project, you may remove all but one of the LiveControls entries in the project's licenses.licx file.");
					}

					m.Append(ContactInfo);

					ShowMessage(m.ToString(), MessageBoxIcon.Asterisk, false, true);

					// Embed a trial license.

					m = new StringBuilder();
					m.Append(Thankyou);

					m.AppendLine("A 7-day trial runtime license was activated on " + DateTime.Now.ToString() + ".");
					m.AppendLine("It will expire on " + DateTime.Now.AddDays(7).ToString() + ".");

					m.Append(ContactInfo);

					WriteEventLog(m.ToString(), EventLogEntryType.Information);

					// Trial key format: "T" followed by the expiry tick count, now plus 7 *
					// TicksPerDay. ValidateLicenseKey parses it after stripping the "T".
					return "T" + DateTime.Now.AddDays(7).Ticks.ToString();
				}
			}
		}

		/// <summary>
		/// Opening sentence for messages, built from the assembly's product name.
		/// </summary>
		private static string Thankyou
		{
			get
			{
				return "Thank you for using " + GetProductName() + ". ";
			}
		}

		/// <summary>
		/// True exactly when the DeveloperLicense constructor does not throw; the object is not
		/// used any further.
		/// </summary>
		private static bool IsDeveloperLicenseInstalled()
		{
			try
			{
				DeveloperLicense gm = new DeveloperLicense(Assembly.GetExecutingAssembly());
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Returns the whole days since install, truncated (0.9 days gives 0), or -1 when there is
		/// no install date or it lies in the future.
		/// </summary>
		private static int GetTrialDaysElapsed(Type o)
		{
			DateTime i;

			try
			{
				i = GetInstallDate();
			}
			catch (Exception e)
			{
				StringBuilder msg = new StringBuilder();
				msg.Append("The trial key is corrupt or missing. Please install or reinstall ");
				msg.Append(GetProductName());
				msg.Append(".\r\n\r\nIf this error persists, please contact us at support@contoso.example or 555.010.0100.\r\n\r\nException: ");
				msg.Append(e.Message);

				ShowMessage(msg.ToString(), MessageBoxIcon.Hand, true, true);

				throw new LicenseException(o, null, msg.ToString());
			}

			DateTime n = DateTime.Now;
			TimeSpan d = n.Subtract(i);

			if (i.Ticks != 0 && d.TotalDays >= 0)
			{
				return (int)d.TotalDays;
			}

			return -1; // Failed.
		}

		/// <summary>
		/// m is the key or null, c the host, t whether the key came from a non-entry assembly, and
		/// p the assembly or executable name used in messages. A rejected key throws; an accepted
		/// one stores LastCheckTicks, except in the warning and informational cases, which leave it
		/// unchanged.
		/// </summary>
		private static void ValidateLicenseKey(string m, Type o, Environment c, bool t, string p)
		{
			if (m == null)
			{
				switch (c)
				{
					// COM hosts with no key pass here; CheckComLicense handles a missing license
					// file itself.
					case Environment.Com:
						return;

					case Environment.PowerShell:

						if (!IsDeveloperLicenseInstalled())
						{
							var sb = new System.Text.StringBuilder();
							var d = 0;

							try
							{
								d = GetTrialDaysElapsed(o);
							}
							catch (Exception e)
							{
								ShowMessage(e.Message, MessageBoxIcon.Hand, true, true);

								throw;
							}

							// Example: 30 elapsed days passes with "0 day(s) remaining", while 31
							// throws in the branch below.
							if (d < 0)
							{
								String msg = @"This product is not currently installed, a free trial can be downloaded";

								sb.AppendLine();
								sb.Append(msg);
								sb.AppendLine(@" using the 'Download Trial' link below.");

								sb.Append(ContactInfo);

								throw new BriderixLicenseException(msg + " from: " + LicenseMessageForm.GetTrialUrl(GetConfiguration()));
							}
							else if (d > 30)
							{
								sb.Append("Your trial development period has expired.");
								sb.AppendLine();
								sb.AppendLine();
								sb.AppendLine(@"A development license is required to continue using this product and can be purchased by using the 'Purchase License' link below.");

								sb.Append(ContactInfo);

								WriteEventLog(sb.ToString(), EventLogEntryType.Information);

								throw new BriderixLicenseException("Your trial development period has expired, a development" +
									" license is required to continue using this product" +
									" and can be purchased from: " + LicenseMessageForm.GetPurchaseUrl(GetConfiguration()) +
							"\r\n" +
							ContactInfo);
							}

							string left = "Your trial development period has " + ((int)(30 - d)).ToString() + " day(s) remaining.";

							sb.AppendLine(left);

							sb.Append(ContactInfo);

							ShowMessage(sb.ToString(), MessageBoxIcon.Asterisk, false, true);

							WriteEventLog(sb.ToString(), EventLogEntryType.Information);
						}

						return;

					default:

						var se = new StringBuilder();

						// Normal licensing check failed.

						if (IsDeveloperLicenseInstalled())
						{
							se.Append("The project's licenses.licx file does not contain an entry for ");
							se.Append(GetProductName());
							se.AppendLine(".");
							se.AppendLine();

							se.AppendLine("Please copy and paste the following line into the project's licenses.licx file: ");

							se.AppendLine(GetLicenseLicxLine(o).Replace("'", ""));

							se.AppendLine();
							se.Append("Please refer to the 'Licensing and Trial Operation' topic of the help documentation for further assistance.");

							ReportMessage(se.ToString(), c, EventLogEntryType.Information, false, false);
						}
						else
						{
							se.Append(GetLicenseLicxLine(o));
							se.AppendLine(" does not have an entry in the project's licenses.licx file.");
							se.AppendLine();

							se.Append("If your project does not already include this file, add a new text ");
							se.Append("file named 'licenses.licx' to your project (not the solution) and ");
							se.AppendLine("ensure the 'Build Action' is set to 'Embedded Resource'. ");
							se.AppendLine();

							se.AppendLine("Next, copy and paste the following line into the project's licenses.licx file: ");

							se.AppendLine(GetLicenseLicxLine(o).Replace("'", ""));

							se.AppendLine();
							se.Append("Please refer to the 'Licensing and Trial Operation' topic of the help documentation for further assistance");

							throw new LicenseException(o, null, se.ToString());
						}
						return;

				}
			}

			// d is the time left until expiry. A key that has expired, or one claiming more than
			// eight days left (beyond the 7-day term plus a margin), is rejected.
			if (m.StartsWith("T"))
			{
				// 7-day trial key.

				DateTime n = new DateTime(Convert.ToInt64(m.Substring(1)));
				TimeSpan d = n.Subtract(DateTime.Now);

				if (d.TotalDays < 0 || d.TotalDays > 8)
				{
					StringBuilder s = new StringBuilder();

					s.AppendLine(Thankyou);
					s.Append("\r\nYour 7-day runtime trial license for " +
						"this application has expired. ");

					if (c == Environment.Com)
					{
						s.AppendLine(
							"To renew the 7-day runtime trial license, " +
							"use BriderixComLC.exe to generate a new license file.");
					}
					else
					{
						s.AppendLine(
							"To renew the 7-day runtime trial license you must " +
							"rebuild the application executable:\r\n" + p);
					}

					s.Append(ContactInfo);

					ReportMessage(s.ToString(), c, EventLogEntryType.Error, false, true);

					throw new LicenseException(o, null, s.ToString());
				}
				else if (d.Days < 3)
				{
					if (c == Environment.WebDev || c == Environment.AppDev)
					{
						DateTime nd = DateTime.Now;
						LicenseManager.LastCheckTicks = nd.Ticks;
					}

					StringBuilder s = new StringBuilder();

					s.AppendLine(Thankyou);
					s.AppendLine();
					s.AppendLine(string.Format("Your 7-day runtime trial license has {0} day(s) remaining.",
						d.TotalDays.ToString("F1")));

					ReportMessage(s.ToString(), c, EventLogEntryType.Warning, false, true);
					return;
				}
				else
				{
					DateTime nd = DateTime.Now;
					LicenseManager.LastCheckTicks = nd.Ticks;
				}
			}
			else
			{
				// A key from a non-entry assembly must be perpetual. Otherwise the user is told,
				// if a developer license is installed, or a LicensePluginException is thrown if
				// not.
				ProductLicense license = new ProductLicense(m);

				if (t && !license.IsPerpetual())
				{
					StringBuilder s = new StringBuilder();

					Assembly a = Assembly.GetEntryAssembly();

					// Without an entry assembly the key was found from a non-managed host, so the
					// message speaks of distributing with an API instead of a missing licx entry.
					if (a != null)
					{
						FileInfo fi = new FileInfo(GetAssemblyPath(a));

						s.Append("The project for ");
						s.Append(fi.Name);
						s.Append(" does not contain a licenses.licx with an entry for ");
						s.Append(GetProductName());
						s.AppendLine(". Please copy and paste the following line into the project's licenses.licx file: ");
						s.AppendLine(GetLicenseLicxLine(o).Replace("'", ""));

						s.AppendLine();

						s.Append("If this is not an option, an Extended Distribution License is required to distribute ");
						s.Append(GetProductName());
						s.Append(" with ");
						s.Append(p);
						s.AppendLine(".");

						s.Append(ContactInfo);
					}
					else
					{
						s.Append("The developer license found in ");
						s.Append(p);
						s.Append(" is not an Extended Distribution License, " +
							"which is required to distribute ");
						s.Append(GetProductName());
						s.AppendLine(" with your developed interface (API).");

						s.Append(ContactInfo);
					}

					if (IsDeveloperLicenseInstalled())
					{
						ReportMessage(s.ToString(), c, EventLogEntryType.Information, false, false);
					}
					else
					{
						throw new LicensePluginException(s.ToString());
					}
				}

				CheckClrVersion();

				LicenseManager.LastCheckTicks = DateTime.Now.Ticks;
			}
		}

		/// <summary>
		/// Only CLR versions 2.0 and 4.0 pass: 4.0.30319 has major 4 and minor 0 and returns, while
		/// a runtime reporting 5.0 throws.
		/// </summary>
		private static void CheckClrVersion()
		{
			if (System.Environment.Version.Major == 2
				&& System.Environment.Version.Minor == 0)
			{
				return;
			}

			if (System.Environment.Version.Major == 4
				&& System.Environment.Version.Minor == 0)
			{
				return;
			}

			string msg = GetProductName() + " not compatible with CLR version " +
				System.Environment.Version.ToString() +
				".\r\n\r\nPlease visit www.contoso.example or email sales@contoso.example to obtain the latest version of this product." +
				" Subscription holders may upgrade their product by logging into the Contoso Customer Center (www.contoso.example/CustomerCenter)" +
				" or by calling Contoso at 555.010.0100.";

			throw new PlatformNotSupportedException(msg);
		}

		/// <summary>
		/// Returns the licx entry wrapped in single quotes, which callers strip before showing the
		/// line to paste. The last four characters of the file name are dropped: for type N.Widget
		/// in Foo.dll the entry is 'N.Widget, Foo'.
		/// </summary>
		internal static string GetLicenseLicxLine(Type o)
		{
			FileInfo f = new FileInfo(GetAssemblyPath(Assembly.GetExecutingAssembly()));

			return "'" + o.FullName + ", " + f.Name.Substring(0, f.Name.Length - 4) + "'";
		}

		/// <summary>
		/// Requires AssemblyProductAttribute on this assembly; without it the cast yields null and
		/// reading Product throws.
		/// </summary>
		internal static string GetProductName()
		{
			return ((AssemblyProductAttribute)(Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(),
				typeof(AssemblyProductAttribute)))).Product;
		}

		internal static string GetProductVersionString()
		{
			return LicenseManager.GetProductName() + " " +
				Assembly.GetExecutingAssembly().GetName().Version.Major
				+ "." + Assembly.GetExecutingAssembly().GetName().Version.Minor;
		}

		internal static string GetAssemblyPath(Assembly a)
		{
			// A dynamic assembly has no code base (.NET throws here; Mono crashes in native code instead).
			if (a.IsDynamic)
				throw new NotSupportedException();
			// EscapedCodeBase is a file URI; LocalPath unescapes it into a file-system path.
			return new Uri(a.EscapedCodeBase).LocalPath;
		}

		/// <summary>
		/// The configuration string is passed to the message form and to the trial and purchase URL
		/// helpers.
		/// </summary>
		internal static string GetConfiguration()
		{
			return ((AssemblyConfigurationAttribute)(Attribute.GetCustomAttribute(
				Assembly.GetExecutingAssembly(), typeof(AssemblyConfigurationAttribute)))).Configuration;
		}

		/// <summary>
		/// Loads the assembly from its full file path first, then collects its license resources.
		/// </summary>
		private static List<Stream> LoadLicenseResourceStreams(FileInfo a)
		{
			return GetLicenseResourceStreams(a.Name, Assembly.LoadFrom(a.FullName));
		}

		/// <summary>
		/// Collects every manifest resource whose name ends in ".licenses", in any case. An error
		/// ends the scan quietly and returns what was collected so far. The caller owns the
		/// returned streams.
		/// </summary>
		internal static List<Stream> GetLicenseResourceStreams(string m, Assembly a)
		{
			List<System.IO.Stream> l = new List<Stream>();

			try
			{
				foreach (string s in a.GetManifestResourceNames())
				{
					if (s.EndsWith(".licenses",
						StringComparison.OrdinalIgnoreCase))
					{
						Stream k = a.GetManifestResourceStream(s);

						l.Add(k);
					}
				}
			}
			catch
			{
			}

			return l;
		}

		/// <summary>
		/// Hashes the trimmed, upper-cased machine name and packs the first four hash bytes
		/// big-endian; for example, bytes 12 34 56 78 (hex) give 0x12345678. Any failure returns a
		/// fixed value.
		/// </summary>
		internal static uint GetComputerNameHash()
		{
			try
			{
				string m = SystemInformation.ComputerName.Trim().ToUpper();

				using (HashAlgorithm sha = HashAlgorithm.Create())
				{
					byte[] bh = sha.ComputeHash(Encoding.UTF8.GetBytes(m));

					return ((uint)bh[0] << 24) + ((uint)bh[1] << 16) +
						((uint)bh[2] << 8) + (uint)bh[3];
				}
			}
			catch
			{
				return 123456789;
			}
		}
	}
}
