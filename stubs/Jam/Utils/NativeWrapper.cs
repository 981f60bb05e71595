// Stand-in for the maker's framework, Jam.Utils.NativeWrapper. On Windows sndPlaySound is the winmm
// call; elsewhere System.Media.SoundPlayer plays the WAV data (under Mono through ALSA).
using System;
using System.IO;
using System.Media;
using System.Runtime.InteropServices;

namespace Jam.Utils
{
	/// <summary>
	/// Calls of the operating system.
	/// </summary>
	public static class NativeWrapper
	{
		/// <summary>
		/// Plays the WAV sound <paramref name="pSound"/> (data with <see cref="SoundFlags.Memory"/>); with
		/// <see cref="SoundFlags.ASync"/> it returns at once.
		/// </summary>
		/// <param name="pModule">Unused (a module handle of the Windows call); pass IntPtr.Zero.</param>
		/// <returns>Whether the sound could be played.</returns>
		public static bool sndPlaySound(byte[] pSound, IntPtr pModule, SoundFlags pFlags)
		{
			if (pSound == null || pSound.Length == 0)
				return false;
			if (Environment.OSVersion.Platform == PlatformID.Win32NT)
				return NativeSndPlaySound(pSound, (uint)(pFlags | SoundFlags.Memory));
			var lPlayer = new SoundPlayer(new MemoryStream(pSound));
			try
			{
				if ((pFlags & SoundFlags.ASync) != 0)
					lPlayer.Play();
				else
					lPlayer.PlaySync();
				return true;
			}
			catch (InvalidOperationException)
			{
				return false;
			}
		}

		[DllImport("winmm.dll", EntryPoint = "sndPlaySoundW")]
		private static extern bool NativeSndPlaySound(byte[] pSound, uint pFlags);
	}
}
