/*
 * An END block with a fixed name and no registered keywords.
 */
namespace Torvero.Data.Edi
{
	public class END : Block
	{
		public END()
			: base( "END" )
		{
		}
	}
}
