using System.Collections.Generic;

namespace Torvero.Data.Edi
{
	/// <summary>
	/// Tells what went wrong in the deserialization of a <see cref="Block"/>.
	/// </summary>
	public class BlockDeserializationReport
	{
		/// <summary>
		/// Gets the names of the required properties that are missing.
		/// </summary>
		public List<string> Absent { get; } = new List<string>();

		/// <summary>
		/// Gets the names of the properties whose text did not parse.
		/// </summary>
		public List<string> Failed { get; } = new List<string>();

		/// <summary>
		/// Gets or sets whether the data of the block did not parse.
		/// </summary>
		public bool DataFailed { get; set; }
	}
}
