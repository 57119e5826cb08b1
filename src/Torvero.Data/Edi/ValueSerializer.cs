using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Torvero.Data.Edi
{
	/// <summary>
	/// Parses the text of EDI property values.
	/// </summary>
	public static class ValueSerializer
	{
		/// <summary>
		/// Parses <paramref name="text"/> as a value of <paramref name="type"/>.
		/// </summary>
		/// <returns>The parsed value, or <c>null</c> with <paramref name="name"/> added to <paramref name="failed"/>.</returns>
		public static object TryParse( string name, Type type, string text, CultureInfo cultureInfo, ICollection<string> failed )
		{
			var value = Parse( type, text, cultureInfo );
			// Every parsed type is a value type, so a successful parse is never null and null
			// always means failure.
			if( value == null ) { failed.Add( name ); }
			return value;
		}

		/// <summary>
		/// Parses <paramref name="text"/> as a finite number.
		/// </summary>
		public static bool TryParseFiniteDouble( string text, CultureInfo cultureInfo, out double value )
		{
			// Float allows a sign, a decimal point and an exponent. Text naming NaN or infinity in
			// the culture parses but is refused here.
			return Double.TryParse( text, NumberStyles.Float, cultureInfo, out value ) && !Double.IsNaN( value ) && !Double.IsInfinity( value );
		}

		private static object Parse( Type type, string text, CultureInfo cultureInfo )
		{
			if( type == typeof( Int32 ) )
			{
				int value;
				return Int32.TryParse( text, NumberStyles.Integer, cultureInfo, out value ) ? (object) value : null;
			}
			if( type == typeof( Decimal ) )
			{
				decimal value;
				return Decimal.TryParse( text, NumberStyles.Float, cultureInfo, out value ) ? (object) value : null;
			}
			if( type == typeof( Double ) )
			{
				double value;
				return TryParseFiniteDouble( text, cultureInfo, out value ) ? (object) value : null;
			}
			if( type == typeof( DateTime ) )
			{
				DateTime value;
				return DateTime.TryParse( text, cultureInfo, DateTimeStyles.None, out value ) ? (object) value : null;
			}
			if( type == typeof( Coordinate ) )
			{
				Coordinate value;
				// Coordinates ignore cultureInfo and always use the invariant D:MM:SS form.
				return EdiCoordinateConverter.TryParse( text, out value ) ? (object) value : null;
			}
			if( type.IsEnum )
			{
				// Matched by trimmed name ignoring case. Numeric text such as "1" never matches a
				// member.
				var enumName = Enum.GetNames( type ).FirstOrDefault( n => n.Equals( text.Trim(), StringComparison.OrdinalIgnoreCase ) );
				return enumName == null ? null : Enum.Parse( type, enumName );
			}
			// Any other type always fails and is reported in failed.
			return null;
		}
	}
}
