/*
 * Registers the DEFINEMEAS keywords once, each with its type and default, and exposes each as a
 * nullable property stored under the same keyword. Block.Serialize and Block.Deserialize walk
 * these registrations, so a keyword missing from the static constructor is never written and, on
 * reading, ends up in ExtraProperties.
 */
namespace Torvero.Data.Edi
{
	public class DEFINEMEAS : Block
	{
		static DEFINEMEAS()
		{
			// A value equal to its registered default is left out on writing, so MAXCHAN 16,
			// MAXRUN 0 or MAXMEAS 64 produce no key.
			RegisterProperty<DEFINEMEAS>( "MAXCHAN", typeof( int ), defaultValue: 16 );
			RegisterProperty<DEFINEMEAS>( "MAXRUN", typeof( int ), defaultValue: 0 );
			RegisterProperty<DEFINEMEAS>( "MAXMEAS", typeof( int ), defaultValue: 64 );
			RegisterProperty<DEFINEMEAS>( "UNITS", typeof( UnitType ), defaultValue: UnitType.M );
			// REFTYPE is a string, so reading stores the text unparsed, and writing compares it
			// with "CART" using case-sensitive equality, so "cart" is still written.
			RegisterProperty<DEFINEMEAS>( "REFTYPE", typeof( string ), defaultValue: "CART" );
			RegisterProperty<DEFINEMEAS>( "REFLOC", typeof( string ) );
			RegisterProperty<DEFINEMEAS>( "REFLAT", typeof( Coordinate ) );
			RegisterProperty<DEFINEMEAS>( "REFLONG", typeof( Coordinate ) );
			RegisterProperty<DEFINEMEAS>( "REFELEV", typeof( double ) );
		}

		public DEFINEMEAS()
			: base( "DEFINEMEAS" )
		{
		}

		public int? MAXCHAN
		{
			get { return (int?) GetValue( "MAXCHAN" ); }
			set { SetValue( "MAXCHAN", value ); }
		}

		public int? MAXRUN
		{
			get { return (int?) GetValue( "MAXRUN" ); }
			set { SetValue( "MAXRUN", value ); }
		}

		public int? MAXMEAS
		{
			get { return (int?) GetValue( "MAXMEAS" ); }
			set { SetValue( "MAXMEAS", value ); }
		}

		public UnitType? UNITS
		{
			get { return (UnitType?) GetValue( "UNITS" ); }
			set { SetValue( "UNITS", value ); }
		}

		public string REFTYPE
		{
			get { return (string) GetValue( "REFTYPE" ); }
			set { SetValue( "REFTYPE", value ); }
		}

		public string REFLOC
		{
			get { return (string) GetValue( "REFLOC" ); }
			set { SetValue( "REFLOC", value ); }
		}

		public Coordinate? REFLAT
		{
			get { return (Coordinate?) GetValue( "REFLAT" ); }
			set { SetValue( "REFLAT", value ); }
		}

		public Coordinate? REFLONG
		{
			get { return (Coordinate?) GetValue( "REFLONG" ); }
			set { SetValue( "REFLONG", value ); }
		}

		public double? REFELEV
		{
			get { return (double?) GetValue( "REFELEV" ); }
			set { SetValue( "REFELEV", value ); }
		}
	}
}
