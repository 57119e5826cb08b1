/*
 * Pairs the MAXINFO keyword, left out when it is 256, with free TEXT held in the lexic block's
 * Footer.
 */
namespace Torvero.Data.Edi
{
	public class INFO : Block
	{
		static INFO()
		{
			RegisterProperty<INFO>( "MAXINFO", typeof( int ), defaultValue: 256 );
		}

		public INFO()
			: base( "INFO" )
		{
		}

		public int? MAXINFO
		{
			get { return (int?) GetValue( "MAXINFO" ); }
			set { SetValue( "MAXINFO", value ); }
		}

		/// <summary>
		/// TEXT is not registered, so Block's keyword loop never sees it, and only the overrides
		/// below copy it.
		/// </summary>
		public string TEXT { get; set; }

		public override void Serialize( LexicBlock block, System.Globalization.CultureInfo info )
		{
			block.Footer = TEXT;
			base.Serialize( block, info );
		}

		public override BlockDeserializationReport Deserialize( LexicBlock block, System.Globalization.CultureInfo info )
		{
			TEXT = block.Footer;
			return base.Deserialize( block, info );
		}
	}
}
