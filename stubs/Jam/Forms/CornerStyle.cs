// Stand-in for the maker's framework, Jam.Forms.CornerStyle: how an ExtendedPanel draws its corners.
namespace Jam.Forms
{
	/// <summary>
	/// The corners of an <see cref="ExtendedPanel"/>; the radius is <see cref="ExtendedPanel.CornerSquare"/>.
	/// </summary>
	public enum CornerStyle
	{
		/// <summary>Square corners.</summary>
		Sharp,
		/// <summary>Corners cut off straight.</summary>
		Cut,
		/// <summary>Arcs of the full radius.</summary>
		Round,
		/// <summary>Arcs of half the radius.</summary>
		Soft,
		/// <summary>Same as <see cref="Round"/>.</summary>
		Rounded = Round,
		/// <summary>Same as <see cref="Round"/>.</summary>
		Curved = Round,
		/// <summary>Same as <see cref="Round"/>.</summary>
		CornerTypeArc = Round,
		/// <summary>Same as <see cref="Round"/> (all four corners drawn as arcs).</summary>
		All = Round
	}
}
