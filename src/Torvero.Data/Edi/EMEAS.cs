/*
 * Registers the EMEAS keywords once and exposes each as a nullable property stored under the same
 * keyword, which Block's serializer writes and parses. Only Z, Z2, ACQCHAN, FILTER, GAIN and
 * MEASDATE are optional; a missing required key is listed in the report's Absent list.
 */
using System;

namespace Torvero.Data.Edi
{
	public class EMEAS : Block
	{
		static EMEAS()
		{
			// ID is parsed as a decimal, not an integer, and with no format string it is written
			// in the culture's default decimal form.
			RegisterProperty<EMEAS>( "ID", typeof( decimal ), isRequired: true );
			// CHTYPE text is converted to the ChannelType enum by ValueSerializer.TryParse, which
			// also receives the report's Failed list; if it returns null, the property is left
			// unset.
			RegisterProperty<EMEAS>( "CHTYPE", typeof( ChannelType ), isRequired: true );
			RegisterProperty<EMEAS>( "X", typeof( double ), isRequired: true );
			RegisterProperty<EMEAS>( "Y", typeof( double ), isRequired: true );
			RegisterProperty<EMEAS>( "Z", typeof( double ), isRequired: false );
			RegisterProperty<EMEAS>( "X2", typeof( double ), isRequired: true );
			RegisterProperty<EMEAS>( "Y2", typeof( double ), isRequired: true );
			RegisterProperty<EMEAS>( "Z2", typeof( double ), isRequired: false );
			RegisterProperty<EMEAS>( "ACQCHAN", typeof( string ) );
			RegisterProperty<EMEAS>( "FILTER", typeof( string ) );
			RegisterProperty<EMEAS>( "GAIN", typeof( double ) );
			// MEASDATE has no format string, so it is written with the culture's general date and
			// time pattern, unlike the yyyy/MM/dd dates in HEAD.
			RegisterProperty<EMEAS>( "MEASDATE", typeof( DateTime ) );
		}

		public EMEAS()
			: base( "EMEAS" )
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

		public double? X2
		{
			get { return (double?) GetValue( "X2" ); }
			set { SetValue( "X2", value ); }
		}

		public double? Y2
		{
			get { return (double?) GetValue( "Y2" ); }
			set { SetValue( "Y2", value ); }
		}

		public double? Z2
		{
			get { return (double?) GetValue( "Z2" ); }
			set { SetValue( "Z2", value ); }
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
