using System;
using System.Collections.Generic;

namespace Torvero.Data.Edi
{
	/// <summary>
	/// The lexical form of one EDI block: its name, its properties and data as text, and its footer.
	/// </summary>
	public class LexicBlock
	{
		/// <summary>
		/// The name is kept as written. Properties hold one entry per name regardless of case,
		/// while Data keeps its values in order, duplicates included, as unparsed text.
		/// </summary>
		public LexicBlock( string name )
		{
			Name = name;
		}

		/// <summary>
		/// Gets the name of the block.
		/// </summary>
		public string Name { get; }

		/// <summary>
		/// Gets the properties of the block by name; names are compared ignoring case.
		/// </summary>
		public Dictionary<string, string> Properties { get; } = new Dictionary<string, string>( StringComparer.OrdinalIgnoreCase );

		/// <summary>
		/// Gets the data values of the block as text.
		/// </summary>
		public List<string> Data { get; } = new List<string>();

		/// <summary>
		/// Gets or sets the free text that follows the properties of the block.
		/// </summary>
		public string Footer { get; set; }
	}
}
