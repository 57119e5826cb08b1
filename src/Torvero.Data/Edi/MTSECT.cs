/*
 * Registers the MTSECT keywords once, with types and defaults, and exposes each as a nullable
 * property stored under its keyword for Block.Serialize and Block.Deserialize. As a plain Block it
 * has no numeric data list, and without a CHKSUM registration a CHKSUM key read into it goes to
 * ExtraProperties.
 */
namespace Torvero.Data.Edi
{
	public class MTSECT : Block
	{
		static MTSECT()
		{
			RegisterProperty<MTSECT>( "SECTID", typeof( string ) );
			// NFREQ is required, so when it is missing, its name goes to the report's Absent list
			// and the property stays unset.
			RegisterProperty<MTSECT>( "NFREQ", typeof( int ), isRequired: true );
			RegisterProperty<MTSECT>( "MAXBLKS", typeof( int ), defaultValue: 64 );
			// These decimals are written with no format string, so a culture with a comma decimal
			// separator writes 1.5 as 1,5.
			RegisterProperty<MTSECT>( "HX", typeof( decimal ) );
			RegisterProperty<MTSECT>( "HY", typeof( decimal ) );
			RegisterProperty<MTSECT>( "HZ", typeof( decimal ) );
			RegisterProperty<MTSECT>( "EX", typeof( decimal ) );
			RegisterProperty<MTSECT>( "EY", typeof( decimal ) );
			RegisterProperty<MTSECT>( "RX", typeof( decimal ) );
			RegisterProperty<MTSECT>( "RY", typeof( decimal ) );
		}

		public MTSECT()
			: base( "MTSECT" )
		{
		}

		public string SECTID
		{
			get { return (string) GetValue( "SECTID" ); }
			set { SetValue( "SECTID", value ); }
		}

		public int? NFREQ
		{
			get { return (int?) GetValue( "NFREQ" ); }
			set { SetValue( "NFREQ", value ); }
		}

		public int? MAXBLKS
		{
			get { return (int?) GetValue( "MAXBLKS" ); }
			set { SetValue( "MAXBLKS", value ); }
		}

		public decimal? HX
		{
			get { return (decimal?) GetValue( "HX" ); }
			set { SetValue( "HX", value ); }
		}

		public decimal? HY
		{
			get { return (decimal?) GetValue( "HY" ); }
			set { SetValue( "HY", value ); }
		}

		public decimal? HZ
		{
			get { return (decimal?) GetValue( "HZ" ); }
			set { SetValue( "HZ", value ); }
		}

		public decimal? EX
		{
			get { return (decimal?) GetValue( "EX" ); }
			set { SetValue( "EX", value ); }
		}

		public decimal? EY
		{
			get { return (decimal?) GetValue( "EY" ); }
			set { SetValue( "EY", value ); }
		}

		public decimal? RX
		{
			get { return (decimal?) GetValue( "RX" ); }
			set { SetValue( "RX", value ); }
		}

		public decimal? RY
		{
			get { return (decimal?) GetValue( "RY" ); }
			set { SetValue( "RY", value ); }
		}
	}
}
