// Stand-in for the maker's framework, Jam.Net.PriorityFlag.

namespace Jam.Net
{
	/// <summary>
	/// The priority of a mail; 0 is no priority.
	/// </summary>
	public enum PriorityFlag
	{
		Lowest = 1,
		Low = 2,
		Normal = 3,
		High = 4,
		Highest = 5
	}
}
