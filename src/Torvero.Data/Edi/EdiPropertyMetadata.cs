namespace Torvero.Data.Edi
{
	/// <summary>
	/// Describes a property of an EDI <see cref="Block"/>.
	/// </summary>
	public class EdiPropertyMetadata : PropertyMetadata
	{
		/// <summary>
		/// The default value goes to PropertyMetadata. DataObject.GetValue returns it for a
		/// property that was never set.
		/// </summary>
		public EdiPropertyMetadata( object defaultValue, bool isRequired, string formatString )
			: base( defaultValue )
		{
			IsRequired = isRequired;
			FormatString = formatString;
		}

		/// <summary>
		/// Gets whether the EDI specification requires the property in its block.
		/// </summary>
		public bool IsRequired { get; }

		/// <summary>
		/// Gets the format string the property's value is written with, or <c>null</c>.
		/// </summary>
		public string FormatString { get; }
	}
}
