using System;

namespace Torvero.Data.Edi
{
	/// <summary>
	/// Keyword schema of a data block. The name-taking constructor lets other block names reuse it,
	/// and that name decides how ROT is written.
	/// </summary>
	public class DATASET : DataBlock
	{
		static DATASET()
		{
			// A missing NFREQ is reported in Absent, and deserialization still continues.
			RegisterProperty<DATASET>( "NFREQ", typeof( Int32 ), isRequired: true );
			RegisterProperty<DATASET>( "TYPE", typeof( String ) );
			// With NONE as the default, base.Serialize never writes an unrotated ROT.
			RegisterProperty<DATASET>( "ROT", typeof( Rotation ), defaultValue: Rotation.NONE );
			RegisterProperty<DATASET>( "HX", typeof( Decimal ) );
			RegisterProperty<DATASET>( "HY", typeof( Decimal ) );
			RegisterProperty<DATASET>( "HZ", typeof( Decimal ) );
			RegisterProperty<DATASET>( "EX", typeof( Decimal ) );
			RegisterProperty<DATASET>( "EY", typeof( Decimal ) );
			RegisterProperty<DATASET>( "RX", typeof( Decimal ) );
			RegisterProperty<DATASET>( "RY", typeof( Decimal ) );
			RegisterProperty<DATASET>( "CHKSUM", typeof( Decimal ) );
		}

		public DATASET()
			: base( "DATASET" )
		{
		}

		/// <summary>
		/// Gets or sets the number of components in the <see cref="Block"/>.
		/// </summary>
		public int? NFREQ
		{
			get { return (Int32?) GetValue( "NFREQ" ); }
			set { SetValue( "NFREQ", value ); }
		}

		/// <summary>
		/// Gets or sets the type of this <see cref="DATASET"/>. Implicitly, if this is set to "X3" then <see cref="NFREQ"/> contains the number of spectra.
		/// </summary>
		public string TYPE
		{
			get { return (String) GetValue( "TYPE" ); }
			set { SetValue( "TYPE", value ); }
		}

		/// <summary>
		/// Gets or sets the relationship between the frame of reference of the components in this dataset to geographic north, for <see cref="FREQ"/> blocks, and the dipole azimuth, for <see cref="DATASET"/> blocks.
		/// </summary>
		/// <remarks>
		/// In addition to the clockwise rotation angle, reference components may alternatively be expressed in the form "?CHN", where '?' is one of (X, E, H, or R) and CHN is TIP, TILT, ROT, or PHA. These special components are not rotated and are always reported in the same reference system as the dataset.
		/// </remarks>
		public Rotation? ROT
		{
			get { return (Rotation?) GetValue( "ROT" ); }
			set { SetValue( "ROT", value ); }
		}

		/// <summary>
		/// DC magnetic field on the X axis. 
		/// </summary>
		public decimal? HX
		{
			get { return (Decimal?) GetValue( "HX" ); }
			set { SetValue( "HX", value ); }
		}

		/// <summary>
		/// DC magnetic field on the Y axis. 
		/// </summary>
		public decimal? HY
		{
			get { return (Decimal?) GetValue( "HY" ); }
			set { SetValue( "HY", value ); }
		}

		/// <summary>
		/// DC magnetic field on the Z axis. 
		/// </summary>
		public decimal? HZ
		{
			get { return (Decimal?) GetValue( "HZ" ); }
			set { SetValue( "HZ", value ); }
		}

		/// <summary>
		/// DC electric field on the X axis. 
		/// </summary>
		public decimal? EX
		{
			get { return (Decimal?) GetValue( "EX" ); }
			set { SetValue( "EX", value ); }
		}

		/// <summary>
		/// DC electric field on the Y axis. 
		/// </summary>
		public decimal? EY
		{
			get { return (Decimal?) GetValue( "EY" ); }
			set { SetValue( "EY", value ); }
		}

		/// <summary>
		/// Remote magnetic field on the X axis.
		/// </summary>
		public decimal? RX
		{
			get { return (Decimal?) GetValue( "RX" ); }
			set { SetValue( "RX", value ); }
		}

		/// <summary>
		/// Remote magnetic field on the Y axis.
		/// </summary>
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

		/// <summary>
		/// Initializes a new instance of the <see cref="DATASET"/> class with the provided name.
		/// </summary>
		/// <param name="name">The name (block type) of the block.</param>
		public DATASET( string name )
			: base( name )
		{
		}

		/// <summary>
		/// This has to run after base.Serialize, because base has already written ROT under its
		/// enum name and this replaces it.
		/// </summary>
		public override void Serialize( LexicBlock block, System.Globalization.CultureInfo cultureInfo )
		{
			base.Serialize( block, cultureInfo );

			if( ROT == null || ROT == Rotation.NONE )
			{
				return;
			}

			if( ROT == Rotation.ROT )
			{
				// Every RHO or PHS block gets "RHOROT". A block named "PHSXY", for example, writes
				// ROT=RHOROT.
				if( block.Name.StartsWith( "RHO", StringComparison.OrdinalIgnoreCase ) ||
					block.Name.StartsWith( "PHS", StringComparison.OrdinalIgnoreCase ) )
				{
					block.Properties["ROT"] = "RHOROT";
					return;
				}

				// turn ROT into "?ROT"
				block.Properties["ROT"] = block.Name[0] + "ROT";
			}
			else
			{
				block.Properties["ROT"] = ROT.ToString();
			}
		}
	}
}
