using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace ServerSentinel.Tests.WatchDog
{
	/// <summary>
	/// The WatchDog (P4): waits for a process to exit, then starts the executable again.
	/// </summary>
	public class WatchDogTests
	{
		[Fact]
		public void D1_WaitsForExitThenRestartsTheProgram()
		{
			string lFolder = Path.Combine(Path.GetTempPath(), "watchdog-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(lFolder);
			string lScript = Path.Combine(lFolder, "program.sh");
			string lOutput = Path.Combine(lFolder, "restarted.txt");
			File.WriteAllText(lScript, "#!/bin/sh\necho \"$1\" > '" + lOutput + "'\n");
			Process.Start("chmod", "+x " + lScript).WaitForExit();

			// The watched program is no child of this process, as the GUI is none of the WatchDog's.
			var lStart = new ProcessStartInfo("sh", "-c \"sleep 3 > /dev/null & echo $!\"") { UseShellExecute = false, RedirectStandardOutput = true };
			int lWatchedId;
			using (Process lShell = Process.Start(lStart))
				lWatchedId = int.Parse(lShell.StandardOutput.ReadLine());

			Cysaren.ServerSentinel.WatchDog.Program.Main(new[] { lScript, lWatchedId.ToString(), "", "again" });

			Assert.Throws<ArgumentException>(() => Process.GetProcessById(lWatchedId));
			for (int i = 0; i < 50 && !File.Exists(lOutput); i++)
				System.Threading.Thread.Sleep(100);
			Assert.Equal("again", File.ReadAllText(lOutput).Trim());
		}
	}
}
