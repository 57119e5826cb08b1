/*
 * Registers the HMEAS keywords once and exposes each as a nullable property stored under the same
 * keyword, which Block's serializer writes and parses. Required keys that are missing are listed
 * in the report's Absent list, and values equal to their defaults are left out on writing.
 */
using System;

namespace Torvero.Data.Edi
{
	public class HMEAS : Block
	{
		static HMEAS()
		{
			RegisterProperty<HMEAS>( "ID", typeof( decimal ), isRequired: true );
			RegisterProperty<HMEAS>( "CHTYPE", typeof( ChannelType ), isRequired: true );
			RegisterProperty<HMEAS>( "X", typeof( double ), isRequired: true );
			RegisterProperty<HMEAS>( "Y", typeof( double ), isRequired: true );
			// Unlike EMEAS, Z is required here, and so is AZM.
			RegisterProperty<HMEAS>( "Z", typeof( double ), isRequired: true );
			RegisterProperty<HMEAS>( "AZM", typeof( double ), isRequired: true );
			// DIP is skipped on writing when it equals 0.0. Because 0.0.Equals(-0.0) is true, a
			// negative zero is dropped as well.
			RegisterProperty<HMEAS>( "DIP", typeof( double ), defaultValue: 0.0 );
			RegisterProperty<HMEAS>( "ACQCHAN", typeof( string ) );
			RegisterProperty<HMEAS>( "FILTER", typeof( string ) );
			RegisterProperty<HMEAS>( "SENSOR", typeof( string ) );
			RegisterProperty<HMEAS>( "GAIN", typeof( double ) );
			// MEASDATE has no format string, so it is written in the culture's general date and
			// time pattern.
			RegisterProperty<HMEAS>( "MEASDATE", typeof( DateTime ) );
		}

		public HMEAS()
			: base( "HMEAS" )
		{
		}

		public decimal? ID
		{
			get { return (decimal?) GetValue( "ID" ); }
			set { SetValue( "ID", value ); }
		}

		public ChannelType? CHTYPE
		{
			get { return (ChannelType?) GetValue( "CHTYPE" ); }
			set { SetValue( "CHTYPE", value ); }
		}

		public double? X
		{
			get { return (double?) GetValue( "X" ); }
			set { SetValue( "X", value ); }
		}

		public double? Y
		{
			get { return (double?) GetValue( "Y" ); }
			set { SetValue( "Y", value ); }
		}

		public double? Z
		{
			get { return (double?) GetValue( "Z" ); }
			set { SetValue( "Z", value ); }
		}

		public double? AZM
		{
			get { return (double?) GetValue( "AZM" ); }
			set { SetValue( "AZM", value ); }
		}

		public double? DIP
		{
			get { return (double?) GetValue( "DIP" ); }
			set { SetValue( "DIP", value ); }
		}

		public string ACQCHAN
		{
			get { return (string) GetValue( "ACQCHAN" ); }
			set { SetValue( "ACQCHAN", value ); }
		}

		public string FILTER
		{
			get { return (string) GetValue( "FILTER" ); }
			set { SetValue( "FILTER", value ); }
		}

		public string SENSOR
		{
			get { return (string) GetValue( "SENSOR" ); }
			set { SetValue( "SENSOR", value ); }
		}

		public double? GAIN
		{
			get { return (double?) GetValue( "GAIN" ); }
			set { SetValue( "GAIN", value ); }
		}

		public DateTime? MEASDATE
		{
			get { return (DateTime?) GetValue( "MEASDATE" ); }
			set { SetValue( "MEASDATE", value ); }
		}
	}
}
