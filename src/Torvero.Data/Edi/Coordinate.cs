namespace Torvero.Data.Edi
{
	/// <summary>
	/// An angle in degrees: a latitude or a longitude.
	/// </summary>
	public struct Coordinate
	{
		/// <summary>
		/// No range check: any double, beyond ±90 or ±180 included, is kept.
		/// </summary>
		public Coordinate( double degrees )
		{
			Degrees = degrees;
		}

		/// <summary>
		/// Gets the angle in degrees; negative to the south or to the west.
		/// </summary>
		public double Degrees { get; }
	}
}
