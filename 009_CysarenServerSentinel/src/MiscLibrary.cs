namespace Cysaren.ServerSentinel
	{
	/// <summary>
	/// Default <see cref="LibraryBase"/> for overview purpose only </summary>
	/// <remarks>
	/// There is nothing much to explain for this as it is supposed to be descendented and replicated. </remarks>
	/// <seealso cref="Library"/>
	public class MiscLibrary : LibraryBase
		{
		#region Construction

		/// <summary>
		/// Default constructor </summary>
		public MiscLibrary () : base () {}
		#endregion
		}
	}
