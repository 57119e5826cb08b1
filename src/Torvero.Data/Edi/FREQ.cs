namespace Torvero.Data.Edi
{
	/// <summary>
	/// Defines a collection of magnetotelluric or geomagnetic transfer function <see cref="DataBlock"/>s originally measured in the frequency domain.
	/// </summary>
	/// <remarks>
	/// A <see cref="FREQ"/> block must contain one and only one frequency or spectral component.
	/// The number of <see cref="FREQ"/> blocks in a file is determined implicitly by the preceding <see cref="DEFINEMEAS"/> block.
	/// </remarks>
	public class FREQ : DataBlock
	{
		/// <summary>
		/// NFREQ is optional here, unlike in DATASET and the section blocks. ORDER and CHKSUM are
		/// parsed by ValueSerializer, and any other keyword goes to ExtraProperties.
		/// </summary>
		static FREQ()
		{
			RegisterProperty<FREQ>( "NFREQ", typeof( int ) );
			RegisterProperty<FREQ>( "ORDER", typeof( Order ) );
			RegisterProperty<FREQ>( "CHKSUM", typeof( decimal ) );
		}

		public FREQ()
			: base( "FREQ" )
		{
		}

		public int? NFREQ
		{
			get { return (int?) GetValue( "NFREQ" ); }
			set { SetValue( "NFREQ", value ); }
		}

		public Order? ORDER
		{
			get { return (Order?) GetValue( "ORDER" ); }
			set { SetValue( "ORDER", value ); }
		}

		public decimal? CHKSUM
		{
			get { return (decimal?) GetValue( "CHKSUM" ); }
			set { SetValue( "CHKSUM", value ); }
		}
	}
}
