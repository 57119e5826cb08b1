/*
 * Registers the EMAPSECT keywords once, with type, default and required flag, and exposes each as
 * a nullable property stored under that keyword for Block's serializer. It derives from Block, not
 * DataBlock, so it has no numeric data list. With no ROT registered, a ROT key read into this
 * block lands in ExtraProperties.
 */
using System;

namespace Torvero.Data.Edi
{
	public class EMAPSECT : Block
	{
		static EMAPSECT()
		{
			RegisterProperty<EMAPSECT>( "SECTID", typeof( string ) );
			// NFREQ and NDIPOLE are required, so if either key is missing, Deserialize adds its
			// name to the report's Absent list, leaves the property unset and goes on with the
			// other keys.
			RegisterProperty<EMAPSECT>( "NFREQ", typeof( int ), isRequired: true );
			// MAXBLKS is left out on writing when it equals 64.
			RegisterProperty<EMAPSECT>( "MAXBLKS", typeof( int ), defaultValue: 64 );
			RegisterProperty<EMAPSECT>( "NDIPOLE", typeof( int), isRequired: true );
			RegisterProperty<EMAPSECT>( "TYPE", typeof( string) );
			RegisterProperty<EMAPSECT>( "HX", typeof( Decimal) );
			RegisterProperty<EMAPSECT>( "HY", typeof( Decimal ) );
			RegisterProperty<EMAPSECT>( "RX", typeof( Decimal ) );
			RegisterProperty<EMAPSECT>( "RY", typeof( Decimal ) );
			RegisterProperty<EMAPSECT>( "CHKSUM", typeof( Decimal ) );
		}

		public EMAPSECT()
			: base( "EMAPSECT" )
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

		public int? NDIPOLE
		{
			get { return (int?) GetValue( "NDIPOLE" ); }
			set { SetValue( "NDIPOLE", value ); }
		}

		public string TYPE
		{
			get { return (string) GetValue( "TYPE" ); }
			set { SetValue( "TYPE", value ); }
		}

		public decimal? HX
		{
			get { return (Decimal?) GetValue( "HX" ); }
			set { SetValue( "HX", value ); }
		}

		public decimal? HY
		{
			get { return (Decimal?) GetValue( "HY" ); }
			set { SetValue( "HY", value ); }
		}

		public decimal? RX
		{
			get { return (Decimal?) GetValue( "RX" ); }
			set { SetValue( "RX", value ); }
		}

		public decimal? RY
		{
			get { return (Decimal?) GetValue( "RY" ); }
			set { SetValue( "RY", value ); }
		}

		public Decimal? CHKSUM
		{
			get { return (Decimal?) GetValue( "CHKSUM" ); }
			set { SetValue( "CHKSUM", value ); }
		}
	}
}
