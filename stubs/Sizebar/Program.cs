// Stand-in for sizebar.exe, the helper program the core's directory sensor (005 Sensors/DirectorySensor.cs,
// GetDataWithSystemDiagnoticsProcess) runs beside the service to measure a folder; the program is not in the repo.
// Called as "sizebar <folder>" or, with a credential, "sizebar <helper path> <user> <password> <folder>": the folder is
// the last argument; the credential is not used (the folder is read as the current user). It prints one line,
// "size;allocated size;files;folders;last write;last access;creation", sizes in bytes over every file below the folder
// (the allocated size counts each file in whole 4096-byte blocks), counts of the files and folders below it, and the
// folder's own times as Windows file times. A folder that does not exist (or cannot be read) exits with 2, as the
// sensor expects of an invalid directory.
using System;
using System.IO;
using System.Linq;

namespace Sizebar
{
	public static class Program
	{
		private const long cBlockSize = 4096;

		public static int Main(string[] pArgs)
		{
			if (pArgs.Length == 0)
			{
				Console.Error.WriteLine("usage: sizebar [helper user password] folder");
				return 1;
			}

			var lFolder = new DirectoryInfo(pArgs[pArgs.Length - 1]);
			try
			{
				FileInfo[] lFiles = lFolder.GetFiles("*", SearchOption.AllDirectories);
				int lFolders = lFolder.GetDirectories("*", SearchOption.AllDirectories).Length;
				long lSize = lFiles.Sum(pFile => pFile.Length);
				long lAllocated = lFiles.Sum(pFile => (pFile.Length + cBlockSize - 1) / cBlockSize * cBlockSize);
				Console.Write(string.Join(";", lSize, lAllocated, lFiles.Length, lFolders, lFolder.LastWriteTime.ToFileTime(),
				                          lFolder.LastAccessTime.ToFileTime(), lFolder.CreationTime.ToFileTime()));
				return 0;
			}
			catch (Exception lException) when (lException is IOException || lException is UnauthorizedAccessException)
			{
				Console.Error.WriteLine(lException.Message);
				return 2;
			}
		}
	}
}
