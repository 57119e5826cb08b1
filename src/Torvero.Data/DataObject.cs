using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Torvero.Data
{
	/// <summary>
	/// An object whose data properties are registered for its type and read and written by name.
	/// </summary>
	public abstract class DataObject
	{
		/// <summary>
		/// Keyed by the exact owner type. Properties of base types are not copied to derived types;
		/// GetDataProperties finds them by walking BaseType.
		/// </summary>
		private static readonly ConcurrentDictionary<Type, List<DataProperty>> Registry = new ConcurrentDictionary<Type, List<DataProperty>>();

		private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

		/// <summary>
		/// Registers a data property of the <paramref name="ownerType"/> and of the types derived from it.
		/// </summary>
		protected static void RegisterProperty( string name, Type propertyType, Type ownerType, PropertyMetadata metadata )
		{
			// A name registered twice is added twice. GetValue then uses the first match in
			// base-first order.
			Registry.GetOrAdd( ownerType, type => new List<DataProperty>() ).Add( new DataProperty( name, propertyType, metadata ) );
		}

		/// <summary>
		/// Gets the data properties registered for the type of this instance and for its base types.
		/// </summary>
		public IEnumerable<DataProperty> GetDataProperties()
		{
			var properties = new List<DataProperty>();
			// Walks from the runtime type up to object. Each list is inserted at the front, so
			// base-type properties come first, then derived ones, each in registration order.
			for( var type = GetType(); type != null; type = type.BaseType )
			{
				List<DataProperty> registered;
				if( Registry.TryGetValue( type, out registered ) )
				{
					properties.InsertRange( 0, registered );
				}
			}
			return properties;
		}

		/// <summary>
		/// Gets the value of a data property: the value last set, else its registered default value, else <c>null</c>.
		/// </summary>
		public object GetValue( string name )
		{
			object value;
			// A stored value wins even when it is null, so setting null hides the default.
			if( _values.TryGetValue( name, out value ) ) { return value; }

			return GetDataProperties().FirstOrDefault( p => p.Name == name )?.Metadata?.DefaultValue;
		}

		/// <summary>
		/// Sets the value of a data property.
		/// </summary>
		public void SetValue( string name, object value )
		{
			// Any name is accepted, registered or not. The value is not checked against the
			// property type.
			_values[name] = value;
		}
	}

	/// <summary>
	/// A data property registered for a <see cref="DataObject"/> type.
	/// </summary>
	public class DataProperty
	{
		public DataProperty( string name, Type type, PropertyMetadata metadata )
		{
			Name = name;
			Type = type;
			Metadata = metadata;
		}

		public string Name { get; }

		public Type Type { get; }

		public PropertyMetadata Metadata { get; }
	}

	/// <summary>
	/// Describes a data property; holds its default value.
	/// </summary>
	public class PropertyMetadata
	{
		public PropertyMetadata( object defaultValue )
		{
			DefaultValue = defaultValue;
		}

		public object DefaultValue { get; }
	}
}
