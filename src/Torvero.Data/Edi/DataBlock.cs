using System.Collections.Generic;
using System.Globalization;

namespace Torvero.Data.Edi
{
	public abstract class DataBlock : Block
	{
		/// <summary>
		/// Scientific notation with four significant digits. For example, 1234.5678 is written as
		/// "1.235E+03", so precision is lost on a round trip.
		/// </summary>
		private const string DataFormatString = "0.000E+00";

		public DataBlock( string name )
			: base( name )
		{
		}

		/// <summary>
		/// Gets a <see cref="List{T}"/> containing all the data the <see cref="DataBlock"/> contains.
		/// </summary>
		public List<double> Data { get; } = new List<double>();

		/// <summary>
		/// Serializes this instance
		/// </summary>
		/// <param name="block">The <see cref="LexicBlock"/> to which the serialization should be written.</param>
		/// <param name="cultureInfo">The <see cref="CultureInfo"/> to use for this <see cref="Block"/> serialization.</param>
		public override void Serialize( LexicBlock block, CultureInfo cultureInfo )
		{
			block.Data.AddRange( Data.ConvertAll( value => value.ToString( DataFormatString, cultureInfo ) ) );
			base.Serialize( block, cultureInfo );
		}

		/// <summary>
		/// Deserializes this instance
		/// </summary>
		/// <param name="block">The <see cref="LexicBlock"/> to deserialize.</param>
		/// <param name="cultureInfo">The <see cref="CultureInfo"/> to use for this <see cref="Block"/> deserialization.</param>
		/// <returns>A <see cref="BlockDeserializationReport"/> containing information about the <see cref="Block"/>'s deserialization.</returns>
		public override BlockDeserializationReport Deserialize( LexicBlock block, CultureInfo cultureInfo )
		{
			var report = base.Deserialize( block, cultureInfo );

			// Reading stops at the first value that is not finite or cannot be parsed. Earlier
			// values are kept, later ones are dropped, and the failure is flagged in DataFailed.
			foreach( var item in block.Data )
			{
				double value;
				if( ValueSerializer.TryParseFiniteDouble( item, cultureInfo, out value ) )
				{
					Data.Add( value );
				}
				else
				{
					report.DataFailed = true;
					break;
				}
			}

			return report;
		}
	}
}
