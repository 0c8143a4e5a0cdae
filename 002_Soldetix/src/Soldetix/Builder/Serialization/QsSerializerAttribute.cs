using Soldetix.Auriga.Bs.Core;
using System;
using System.Runtime.CompilerServices;

namespace Soldetix.Builder.Serialization
{
	/// <summary>
	/// Marca una classe come capace di serializzare sè stessa.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, Inherited = false)]
	public sealed class QsSerializerAttribute : Attribute
	{
		/// <summary>
		/// creazione
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public QsSerializerAttribute(Type serializerType)
		{
			// Checked eagerly, so a missing serializer type fails when the attribute is read
			// rather than later during serialization.
			if (serializerType == null)
				throw CheckPoint.ParameterIsNull("serializerType");
			SerializerType = serializerType;
		}

		/// <summary>
		/// Restituisce il tipo di serializzatore attribuito a questa classe
		/// Per reflection
		/// </summary>
		public Type SerializerType { get; }
	}
}
