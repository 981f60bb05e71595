// Stand-in for the maker's framework, Jam.Utils.SoundFlags: the flags of sndPlaySound.
using System;

namespace Jam.Utils
{
	/// <summary>
	/// How <see cref="NativeWrapper.sndPlaySound"/> plays a sound.
	/// </summary>
	[Flags]
	public enum SoundFlags : uint
	{
		/// <summary>Play and wait until the sound ends.</summary>
		Sync = 0x0000,

		/// <summary>Play and return at once.</summary>
		ASync = 0x0001,

		/// <summary>The sound is WAV data in memory, not a file name.</summary>
		Memory = 0x0004
	}
}
