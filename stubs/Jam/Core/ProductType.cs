// Stand-in for the maker's framework, Jam.ProductType.

namespace Jam
{
	/// <summary>
	/// The edition of the running product.
	/// </summary>
	public enum ProductType
	{
		/// <summary>
		/// No licence key: the evaluation version.
		/// </summary>
		Demo,

		/// <summary>
		/// A licensed version.
		/// </summary>
		Full,

		/// <summary>
		/// A version built from source.
		/// </summary>
		Source
	}
}
