// Plain stand-in for the NETIO-230B network power socket (a device, not present here). It speaks on 127.0.0.1 the
// TCP protocol that the core's Devices/Netio230B.cs uses, as that code shows: a greeting line on connect, then one
// reply line per command line; a reply beginning with "250" is success, any other reply is an error whose text the
// code reports. Commands: "login <user> <password>", "port list get" (reply "250 " and one flag per socket, 1 = on)
// and "port list <a> <b> <c> <d>" (per socket: 1 on, 0 off, 2 unchanged, x interrupted: off, then on again).
// One session at a time, as the device serves one.
//
//     mono Netio230B.exe <port> <user> <password> [<states, e.g. 0000>]
//
// A port of 0 takes a free one; the first line written to standard output is "listening on 127.0.0.1:<port>".
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Netio230BStandIn
{
	/// <summary>
	/// The power socket: four sockets, one user, one session at a time.
	/// </summary>
	public static class Program
	{
		private const string cOk = "250 ";

		private static char[] sStates;

		public static int Main(string[] pArgs)
		{
			if (pArgs.Length < 3)
			{
				Console.Error.WriteLine("usage: Netio230B.exe <port> <user> <password> [<states, e.g. 0000>]");
				return 2;
			}
			sStates = (pArgs.Length > 3 ? pArgs[3] : "0000").ToCharArray();
			var lListener = new TcpListener(IPAddress.Loopback, int.Parse(pArgs[0]));
			lListener.Start();
			Console.WriteLine("listening on " + lListener.LocalEndpoint);
			while (true)
			{
				using (TcpClient lClient = lListener.AcceptTcpClient())
				{
					try
					{
						Serve(lClient.GetStream(), "login " + pArgs[1] + " " + pArgs[2]);
					}
					catch (IOException)
					{
						// The client went away in the middle of a line.
					}
				}
			}
		}

		/// <summary>
		/// Answers the command lines of one session until the client closes it.
		/// </summary>
		private static void Serve(Stream pStream, string pLogin)
		{
			var lReader = new StreamReader(pStream, Encoding.ASCII);
			var lWriter = new StreamWriter(pStream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
			lWriter.WriteLine("100 HELLO - NETIO-230B stand-in");
			bool lLoggedIn = false;
			string lLine;
			while ((lLine = lReader.ReadLine()) != null)
			{
				string[] lWords = lLine.Trim().Split(' ');
				if (lWords[0] == "login")
				{
					lLoggedIn = lLine.Trim() == pLogin;
					lWriter.WriteLine(lLoggedIn ? cOk + "OK" : "ERR invalid login");
				}
				else if (!lLoggedIn)
					lWriter.WriteLine("ERR not logged in");
				else if (lLine.Trim() == "port list get")
					lWriter.WriteLine(cOk + new string(sStates));
				else if (lWords.Length == 6 && lWords[0] == "port" && lWords[1] == "list")
				{
					for (int i = 0; i < 4; i++)
					{
						if (lWords[2 + i] == "1" || lWords[2 + i] == "x")
							sStates[i] = '1';
						else if (lWords[2 + i] == "0")
							sStates[i] = '0';
					}
					Console.WriteLine("sockets " + new string(sStates));
					lWriter.WriteLine(cOk + "OK");
				}
				else
					lWriter.WriteLine("ERR unknown command");
			}
		}
	}
}
