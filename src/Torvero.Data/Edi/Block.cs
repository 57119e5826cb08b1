using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;

namespace Torvero.Data.Edi
{
	/// <summary>
	/// Base for every EDI block. Each subclass registers its known keywords in its static
	/// constructor, and any other keyword read from a file is kept in ExtraProperties.
	/// </summary>
	[DebuggerDisplay( "{Name}" )]
	public abstract class Block : DataObject
	{
		/// <summary>
		/// Initialize a new instance of the <see cref="Block"/> class.
		/// </summary>
		/// <param name="name">The name of the <see cref="Block"/>.</param>
		/// <exception cref="ArgumentException"><paramref name="name"/> is <c>null</c>, empty or white space.</exception>
		public Block( string name )
		{
			if( String.IsNullOrWhiteSpace( name ) )
			{
				throw new ArgumentException( "name" );
			}

			Name = name;
		}

		/// <summary>
		/// Gets the name of the <see cref="Block"/>.
		/// </summary>
		public string Name { get; }

		/// <summary>
		/// T is the block type that owns the keyword. The same keyword name, such as NFREQ, is
		/// registered separately for each block type with its own type and flags.
		/// </summary>
		protected static void RegisterProperty<T>( string name, Type propertyType, object defaultValue = null, bool isRequired = false, string formatString = null )
			where T : Block
		{
			var metadata = new EdiPropertyMetadata( defaultValue, isRequired, formatString );
			RegisterProperty( name, propertyType, typeof( T ), metadata );
		}

		/// <summary>
		/// Stores properties that are not defined in the EDI specification.
		/// </summary>
		public Dictionary<string, string> ExtraProperties { get; } = new Dictionary<string, string>( StringComparer.OrdinalIgnoreCase );

		/// <summary>
		/// Serializes this instance
		/// </summary>
		/// <param name="block">The <see cref="LexicBlock"/> to which the serialization should be written.</param>
		/// <param name="cultureInfo">The <see cref="CultureInfo"/> to use for this <see cref="Block"/> serialization.</param>
		public virtual void Serialize( LexicBlock block, CultureInfo cultureInfo )
		{
			// Registered properties are written first and ExtraProperties afterwards.
			foreach( var item in GetDataProperties() )
			{
				var metadata = (EdiPropertyMetadata) item.Metadata;

				var val = GetValue( item.Name );
				// An unset value is not written at all.
				if( val == null ) { continue; }

				var defaultValue = metadata.DefaultValue;
				// Equals on boxed values also compares their types, so a default must be boxed as
				// the property's own type. HMEAS DIP, for example, uses 0.0 rather than 0.
				if( defaultValue != null && defaultValue.Equals( val ) ) { continue; }

				String serialized;
				// Coordinates go through the EDI coordinate converter instead of ToString.
				if( val is Coordinate )
				{
					var coordinate = (Coordinate) val;
					serialized = EdiCoordinateConverter.ToEdiString( coordinate );
				}
				else
				{
					var formattable = val as IFormattable;
					// The registered format string is used with the given culture, for example
					// "yyyy/MM/dd" for HEAD dates. A null format gives the type's general format.
					serialized = formattable?.ToString( metadata.FormatString, cultureInfo ) ?? val.ToString();
				}

				block.Properties.Add( item.Name, serialized );
			}

			foreach( var kv in ExtraProperties )
			{
				// Extras are assigned by key after the registered values, so an extra with the
				// same key as a registered one replaces it.
				block.Properties[kv.Key] = kv.Value;
			}
		}

		/// <summary>
		/// Deserializes this instance
		/// </summary>
		/// <param name="block">The <see cref="LexicBlock"/> to deserialize.</param>
		/// <param name="cultureInfo">The <see cref="CultureInfo"/> to use for this <see cref="Block"/> deserialization.</param>
		/// <returns>A <see cref="BlockDeserializationReport"/> containing information about the <see cref="Block"/>'s deserialization.</returns>
		public virtual BlockDeserializationReport Deserialize( LexicBlock block, CultureInfo cultureInfo )
		{
			var report = new BlockDeserializationReport();
			// Case-insensitive, which matches the ExtraProperties comparer.
			var processedKeys = new HashSet<string>( StringComparer.OrdinalIgnoreCase );

			foreach( var item in GetDataProperties() )
			{
				var metadata = (EdiPropertyMetadata) item.Metadata;

				string data;
				if( !block.Properties.TryGetValue( item.Name, out data ) )
				{
					// A missing optional keyword is skipped silently and its current value is left
					// as it is.
					if( metadata.IsRequired ) { report.Absent.Add( item.Name ); }
					continue;
				}

				// The key is marked before parsing, so a value that fails to parse is not copied
				// into ExtraProperties either.
				processedKeys.Add( item.Name );

				// Any value ending in ROT, for example "HROT" or "RHOROT", becomes Rotation.ROT.
				// DATASET.Serialize rebuilds the prefix from the block name.
				if( item.Name.Equals( "ROT", StringComparison.OrdinalIgnoreCase ) && data.EndsWith( "ROT", StringComparison.OrdinalIgnoreCase ) )
				{
					// first letter denotes component, which does not apply IMO
					SetValue( item.Name, Rotation.ROT );
				}
				else if( item.Type == typeof( String ) )
				{
					// Strings are stored exactly as read, with no culture parsing.
					SetValue( item.Name, data );
				}
				else
				{
					// Parse failures are recorded in report.Failed. A null result leaves the
					// existing value unchanged.
					var value = ValueSerializer.TryParse( item.Name, item.Type, data, cultureInfo, report.Failed );
					if( value != null )
					{
						SetValue( item.Name, value );
					}
				}
			}

			// Keeping unmatched keys lets them be written back out by Serialize.
			var extraKeys = block.Properties.Where( x => !processedKeys.Contains( x.Key ) );
			foreach( var kv in extraKeys )
			{
				ExtraProperties[kv.Key] = kv.Value;
			}

			return report;
		}
	}
}
