namespace Cysaren.ServerSentinel.GUI.UserControls
{
	/// <summary>
	/// Instances of the <see cref="SizeUnit"/> enumeration represent size unit names.
	/// </summary>
	public enum SizeUnit
	{
		/// <summary>
		/// Byte
		/// </summary>
		Byte = 0,

		/// <summary>
		/// KB
		/// </summary>
		KB = 1,

		/// <summary>
		/// MB
		/// </summary>
		MB = 2,

		/// <summary>
		/// GB
		/// </summary>
		GB = 3,

		/// <summary>
		/// TB
		/// </summary>
		TB = 4
	}
}
