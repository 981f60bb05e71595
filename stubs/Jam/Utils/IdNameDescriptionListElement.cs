// Stand-in for the maker's framework, Jam.Utils.IdNameDescriptionListElement<TKey, TName, TDescription>.

namespace Jam.Utils
{
	/// <summary>
	/// An entry of a list with an id, a name and a description; shown by its name.
	/// </summary>
	public class IdNameDescriptionListElement<TKey, TName, TDescription>
	{
		/// <summary>
		/// Creates the entry.
		/// </summary>
		public IdNameDescriptionListElement(TKey pId, TName pName, TDescription pDescription)
		{
			Id = pId;
			Name = pName;
			Description = pDescription;
		}

		public TKey Id { get; private set; }

		public TName Name { get; private set; }

		public TDescription Description { get; private set; }

		/// <summary>
		/// The name.
		/// </summary>
		public override string ToString()
		{
			return Name == null ? string.Empty : Name.ToString();
		}
	}
}
