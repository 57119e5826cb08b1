namespace Torvero.Data.Edi
{
	/// <summary>
	/// The unit of length.
	/// </summary>
	public enum UnitType
	{
		/// <summary>
		/// Member names are the EDI text; renaming one changes what parses.
		/// </summary>
		M,
		FT
	}
}
