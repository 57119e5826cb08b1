namespace Torvero.Data.Edi
{
	/// <summary>
	/// The relation of a frame of reference to geographic north.
	/// </summary>
	public enum Rotation
	{
		/// <summary>
		/// Text such as "rot" or " NONE " parses here; numeric text never does.
		/// </summary>
		NONE,
		ROT
	}
}
