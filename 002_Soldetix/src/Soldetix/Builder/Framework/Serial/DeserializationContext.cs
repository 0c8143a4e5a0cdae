/*
 * Gives a custom deserializer access to the named members of one parsed object. Each lookup is
 * sent back to the owning TypeDeserializer together with this context, which exposes the
 * ParsedObject.
 */
using System;

namespace Soldetix.Builder.Framework.Serial
{
	internal class DeserializationContext : Soldetix.Builder.Serialization.IDeserializationContext
	{
		internal DeserializationContext(TypeDeserializer typeDeserializer, ParsedObject parsedObject)
		{
			this.typeDeserializer = typeDeserializer;
			this.ParsedObject = parsedObject;
		}

		public T Deserialize<T>(string name)
		{
			return this.typeDeserializer.ContextDeserialize<T>(this, name);
		}

		public object Deserialize(string name, Type type)
		{
			return this.typeDeserializer.ContextDeserialize(this, name, type);
		}

		internal ParsedObject ParsedObject { get; private set; }

		private TypeDeserializer typeDeserializer;
	}
}
