namespace Torvero.Data.Edi
{
	/// <summary>
	/// The type of a measurement channel.
	/// </summary>
	public enum ChannelType
	{
		/// <summary>
		/// ValueSerializer matches member names to text ignoring case; renaming changes parsing.
		/// </summary>
		EX,
		EY,
		HX,
		HY,
		HZ,
		RX,
		RY
	}
}
