/*
 * Serializes and deserializes any type by reflection, using each public instance property that has
 * both a getter and a setter, keyed by the property's name. The property set is built lazily on
 * first use and kept for this instance. Deserialization creates the object through TypeFactory
 * before assigning the properties.
 */
using Soldetix.Auriga.Bs.Core;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Soldetix.Builder.Framework.Serial
{
	internal sealed class AutomatedSerializer : Soldetix.Builder.Serialization.ICustomSerializer
	{
		private Type type;
		/// <summary>
		/// Stays null until EnsureProperties fills it. Values are matched by name in both
		/// directions, so the enumeration order of the set does not need to match declaration
		/// order.
		/// </summary>
		private HashSet<PropertyInfo> properties;

		internal AutomatedSerializer(Type type)
		{
			if (type == null)
				throw CheckPoint.ParameterIsNull("type");

			this.type = type;
			this.properties = null;
		}

		/// <summary>
		/// Serializza un oggetto
		/// </summary>
		/// <param name="serialContext">Descrittore del contesto di serializzazione</param>
		/// <param name="obj">Oggetto da serializzare</param>
		public void Serialize(Soldetix.Builder.Serialization.ISerializationContext serialContext, object obj)
		{
			EnsureProperties();
			foreach (var property in this.properties)
			{
				// Each value goes to the context under its property name. Properties that are
				// read-only or write-only were already left out by EnsureProperties.
				serialContext.Serialize(property.Name, property.GetValue(obj, null));
			}
		}

		/// <summary>
		/// Deserializza un oggetto
		/// </summary>
		/// <param name="deserialContext">Descrittore della deserializzazione</param>
		/// <returns>Ritorna l'oggetto correttamente inizializzato</returns>
		public object Deserialize(Soldetix.Builder.Serialization.IDeserializationContext deserialContext)
		{
			EnsureProperties();
			var newObj = TypeFactory.CreateInstance(this.type, false);
			foreach (var property in this.properties)
			{
				// The declared property type is passed, so the context can choose how to read the
				// named value.
				property.SetValue(newObj, deserialContext.Deserialize(property.Name, property.PropertyType), null);
			}
			return newObj;
		}

		/// <summary>
		/// Configurator.
		/// </summary>
		private void EnsureProperties()
		{
			// Built only once per instance; later calls reuse the same set.
			if (this.properties == null)
			{
				this.properties = new HashSet<PropertyInfo>();
				foreach (var property in this.type.GetProperties(BindingFlags.Instance | BindingFlags.Public))
				{
					if (property.CanRead && property.CanWrite)
					{
						this.properties.Add(property);
					}
				}
			}
		}
	}
}
