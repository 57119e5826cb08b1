/*
 * Converts a signed angle in degrees to and from D:MM:SS.ss text in the invariant culture,
 * rounding to hundredths of a second.
 */
using System;
using System.Globalization;

namespace Torvero.Data.Edi
{
	/// <summary>
	/// Writes and reads a <see cref="Coordinate"/> in the EDI form [-]D:MM:SS.ss.
	/// </summary>
	public static class EdiCoordinateConverter
	{
		private const int HundredthsPerDegree = 360000;

		public static string ToEdiString( Coordinate coordinate )
		{
			// Example: -0.5 degrees gives 180000 hundredths, so 0 degrees, 30 minutes and 0.00
			// seconds, written -0:30:00.00.
			var hundredths = (long) Math.Round( Math.Abs( coordinate.Degrees ) * HundredthsPerDegree );
			return String.Format( CultureInfo.InvariantCulture, "{0}{1}:{2:00}:{3:00.00}",
				coordinate.Degrees < 0 ? "-" : "", hundredths / HundredthsPerDegree, hundredths / 6000 % 60, hundredths % 6000 / 100.0 );
		}

		public static bool TryParse( string text, out Coordinate coordinate )
		{
			coordinate = default( Coordinate );
			var parts = text.Trim().Split( ':' );

			int degrees, minutes;
			double seconds;
			if( parts.Length != 3 ||
				!Int32.TryParse( parts[0], NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out degrees ) ||
				!Int32.TryParse( parts[1], NumberStyles.None, CultureInfo.InvariantCulture, out minutes ) ||
				!Double.TryParse( parts[2], NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out seconds ) )
			{
				return false;
			}

			var value = ( Math.Abs( degrees ) * 3600.0 + minutes * 60 + seconds ) / 3600;
			// The sign is taken from the text because -0 parses to zero degrees; the minutes and
			// seconds parts accept no sign of their own.
			coordinate = new Coordinate( parts[0].StartsWith( "-" ) ? -value : value );
			return true;
		}
	}
}
