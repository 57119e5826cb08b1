namespace Torvero.Data.Edi
{
	/// <summary>
	/// The order of the frequencies.
	/// </summary>
	public enum Order
	{
		/// <summary>
		/// Parsed from text by member name ignoring case, never by number.
		/// </summary>
		INC,
		DEC
	}
}
