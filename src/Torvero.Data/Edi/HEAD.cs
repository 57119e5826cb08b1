/*
 * Registers the HEAD keywords once, each with its type, required flag, default and, for dates, a
 * format string, and exposes each as a nullable property stored under that keyword.
 * Block.Deserialize lists missing required keys in the report, and Block.Serialize writes only
 * values that are not null and differ from their defaults.
 */
using System;

namespace Torvero.Data.Edi
{
	public class HEAD : Block
	{
		static HEAD()
		{
			// DATAID, ACQBY, FILEBY, STDVERS and PROGVERS are required strings, and they are
			// stored exactly as read, without parsing.
			RegisterProperty<HEAD>( "DATAID", typeof( string ), isRequired: true );
			RegisterProperty<HEAD>( "ACQBY", typeof( string ), isRequired: true );
			RegisterProperty<HEAD>( "FILEBY", typeof( string ), isRequired: true );
			// The yyyy/MM/dd format only affects writing. In a custom DateTime format, the slash
			// becomes the culture's date separator, so a culture using '.' writes year.month.day.
			// Reading calls ValueSerializer.TryParse without this format string.
			RegisterProperty<HEAD>( "ACQDATE", typeof( DateTime ), isRequired: true, formatString: "yyyy/MM/dd" );
			RegisterProperty<HEAD>( "ENDDATE", typeof( DateTime ), isRequired: false, formatString: "yyyy/MM/dd" );
			RegisterProperty<HEAD>( "FILEDATE", typeof( DateTime ), isRequired: false, formatString: "yyyy/MM/dd" );
			RegisterProperty<HEAD>( "COUNTRY", typeof( string ) );
			RegisterProperty<HEAD>( "STATE", typeof( string ) );
			RegisterProperty<HEAD>( "COUNTY", typeof( string ) );
			RegisterProperty<HEAD>( "PROSPECT", typeof( string ) );
			RegisterProperty<HEAD>( "LOC", typeof( string ) );
			// LAT and LONG are written through EdiCoordinateConverter instead of IFormattable, and
			// they are read back through ValueSerializer.TryParse.
			RegisterProperty<HEAD>( "LAT", typeof( Coordinate ) );
			RegisterProperty<HEAD>( "LONG", typeof( Coordinate ) );
			RegisterProperty<HEAD>( "ELEV", typeof( double ) );
			// UNITS is left out on writing when it equals UnitType.M, and MAXSECT is left out when
			// it equals 16.
			RegisterProperty<HEAD>( "UNITS", typeof( UnitType ), defaultValue: UnitType.M );
			RegisterProperty<HEAD>( "STDVERS", typeof( string ), isRequired: true );
			RegisterProperty<HEAD>( "PROGVERS", typeof( string ), isRequired: true );
			RegisterProperty<HEAD>( "PROGDATE", typeof( DateTime ), isRequired: true, formatString: "yyyy/MM/dd" );
			RegisterProperty<HEAD>( "MAXSECT", typeof( int ), defaultValue: 16 );
			RegisterProperty<HEAD>( "BINDATA", typeof( string ) );
			// EMPTY is dropped on writing only when it equals 1.0E+32 exactly; any other double,
			// however close, is written.
			RegisterProperty<HEAD>( "EMPTY", typeof( double ), defaultValue: 1.0E+32 );
		}

		public HEAD()
			: base( "HEAD" )
		{
		}

		public string DATAID
		{
			get { return (string) GetValue( "DATAID" ); }
			set { SetValue( "DATAID", value ); }
		}

		public string ACQBY
		{
			get { return (string) GetValue( "ACQBY" ); }
			set { SetValue( "ACQBY", value ); }
		}

		public string FILEBY
		{
			get { return (string) GetValue( "FILEBY" ); }
			set { SetValue( "FILEBY", value ); }
		}

		public DateTime? ACQDATE
		{
			// The getter unboxes to DateTime?, so the stored value must be a DateTime or null.
			get { return (DateTime?) GetValue( "ACQDATE" ); }
			set { SetValue( "ACQDATE", value ); }
		}

		public DateTime? ENDDATE
		{
			get { return (DateTime?) GetValue( "ENDDATE" ); }
			set { SetValue( "ENDDATE", value ); }
		}

		public DateTime? FILEDATE
		{
			get { return (DateTime?) GetValue( "FILEDATE" ); }
			set { SetValue( "FILEDATE", value ); }
		}

		public string COUNTRY
		{
			get { return (string) GetValue( "COUNTRY" ); }
			set { SetValue( "COUNTRY", value ); }
		}

		public string STATE
		{
			get { return (string) GetValue( "STATE" ); }
			set { SetValue( "STATE", value ); }
		}

		public string COUNTY
		{
			get { return (string) GetValue( "COUNTY" ); }
			set { SetValue( "COUNTY", value ); }
		}

		public string PROSPECT
		{
			get { return (string) GetValue( "PROSPECT" ); }
			set { SetValue( "PROSPECT", value ); }
		}

		public string LOC
		{
			get { return (string) GetValue( "LOC" ); }
			set { SetValue( "LOC", value ); }
		}

		public Coordinate? LAT
		{
			get { return (Coordinate?) GetValue( "LAT" ); }
			set { SetValue( "LAT", value ); }
		}

		public Coordinate? LONG
		{
			get { return (Coordinate?) GetValue( "LONG" ); }
			set { SetValue( "LONG", value ); }
		}

		public double? ELEV
		{
			get { return (double?) GetValue( "ELEV" ); }
			set { SetValue( "ELEV", value ); }
		}

		public UnitType? UNITS
		{
			get { return (UnitType?) GetValue( "UNITS" ); }
			set { SetValue( "UNITS", value ); }
		}

		public string STDVERS
		{
			get { return (string) GetValue( "STDVERS" ); }
			set { SetValue( "STDVERS", value ); }
		}

		public string PROGVERS
		{
			get { return (string) GetValue( "PROGVERS" ); }
			set { SetValue( "PROGVERS", value ); }
		}

		public DateTime? PROGDATE
		{
			get { return (DateTime?) GetValue( "PROGDATE" ); }
			set { SetValue( "PROGDATE", value ); }
		}

		public int? MAXSECT
		{
			get { return (int?) GetValue( "MAXSECT" ); }
			set { SetValue( "MAXSECT", value ); }
		}

		public string BINDATA
		{
			get { return (string) GetValue( "BINDATA" ); }
			set { SetValue( "BINDATA", value ); }
		}

		public double? EMPTY
		{
			get { return (double?) GetValue( "EMPTY" ); }
			set { SetValue( "EMPTY", value ); }
		}
	}
}
