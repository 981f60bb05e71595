// Stand-in for the maker's framework, Jam.JamUtilsCore: the process-wide facts of the running product.
using System;

namespace Jam
{
	/// <summary>
	/// Process-wide facts of the running product.
	/// </summary>
	public static class JamUtilsCore
	{
		private static readonly Lazy<JamCoreObject> cCoreObject = new Lazy<JamCoreObject>(() => new JamCoreObject());

		/// <summary>
		/// Whether the process is the product's service (set at the start of the service exe).
		/// </summary>
		public static bool IsService { get; set; }

		/// <summary>
		/// The product the running exe belongs to.
		/// </summary>
		public static JamCoreObject CoreObject
		{
			get { return cCoreObject.Value; }
		}
	}
}
