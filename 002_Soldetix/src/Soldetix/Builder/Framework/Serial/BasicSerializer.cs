/*
 * Turns a scalar value into its text form for the serialization format. Null is written as the
 * literal null and enums as their numeric value. Other values are sent through a table keyed by
 * exact runtime type. A type missing from the table yields a null reference, which differs from
 * the "null" text, while a registered converter that yields empty text raises an error.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Soldetix.Auriga.Bs.Tools.Extenders;
using Soldetix.Auriga.Db.Types;

namespace Soldetix.Builder.Framework.Serial
{
	internal static class BasicSerializer
	{
		/// <summary>
		/// Serializza un oggetto a stringa, in caso non trovi il funtore restituisce null
		/// </summary>
		/// <param name="obj">Oggetto</param>
		/// <returns></returns>
		internal static string Serialize(object obj)
		{
			if (obj == null)
				return NULL;

			Type type = obj.GetType();
			if (type.IsEnum)
				return Convert.ToInt64(obj).ToString();

			if (serializers.ContainsKey(type))
			{
				var s = serializers[type](obj);
				// An empty result throws instead of being returned. For example, an empty string
				// or empty DbString reaches this point if Escape leaves it empty.
				if (string.IsNullOrEmpty(s))
					throw ExceptionFactory.BasicSerializer_EmptyOutput(type.FullName);
				return s;
			}

			// Non ho nessun serializzatore per l'oggetto 'o'
			return null;
		}

		private static string SerializeBool(object obj)
		{
			// Written as "1" or "0", the only forms DeserializeBool accepts.
			return (bool)obj ? "1" : "0";
		}

		private static string SerializeDate(object obj)
		{
			// ToBinary packs the ticks and the Kind into one long, which DateTime.FromBinary
			// reverses on read.
			return ((DateTime)obj).ToBinary().ToString();
		}

		private static string SerializeTimeSpan(object obj)
		{
			return ((TimeSpan)obj).Ticks.ToString();
		}

		private static string SerializeDecimal(object obj)
		{
			// Invariant culture always writes '.' as the decimal separator, whatever the machine's
			// locale.
			return ((decimal)obj).ToString(CultureInfo.InvariantCulture);
		}

		private static string SerializeStr(object obj)
		{
			return ((string)obj).Escape('"');
		}

		private static string SerializeNoxaString(object obj)
		{
			// A DbString is written through its native string, so it gets the same escaping as a
			// plain string.
			return SerializeStr(((DbString)obj).ValueNative);
		}

		private static string SerializeNoxaBool(object obj)
		{
			return ((DbBool)obj).ValueNative ? "1" : "0";
		}

		private static string SerializeViaToString(object obj)
		{
			return obj.ToString();
		}

		#region Argo new implementation

		private static string SerializeNoxaInt(object obj)
		{
			var o = (DbIntWn)obj;
			// The nullable wrappers check IsNull first and write the null marker, which their
			// counterparts in BasicDeserializer accept.
			return o.IsNull ? NULL : SerializeViaToString(o.ValueNative);
		}

		private static string SerializeNoxaBoolTri(object obj)
		{
			var o = (DbBoolWn)obj;
			return o.IsNull 
				? NULL
				: o.ValueNative 
					? "1" 
					: "0";
		}

		private static string SerializeNoxaDate(object obj)
		{
			var o = (DbDateWn)obj;
			// yyyyMMdd drops the time of day; DbTimeWn below keeps it to the second.
			return o.IsNull ? NULL : o.ValueNative.ToString("yyyyMMdd");
		}

		private static string SerializeNoxaTime(object obj)
		{
			var o = (DbTimeWn)obj;
			return o.IsNull ? NULL : o.ValueNative.ToString("yyyyMMddHHmmss");
		}

		#endregion

		/// <summary>
		/// Nome di un oggetto NULL
		/// </summary>
		private const string NULL = "null";

		/// <summary>
		/// The keys are exact runtime types. int, short and ushort share the plain ToString path,
		/// and their parsers read that text back.
		/// </summary>
		private static Dictionary<Type, Func<object, string>> serializers = new Dictionary<Type, Func<object, string>>()
		{
			{ typeof(bool), SerializeBool },
			{ typeof(DateTime), SerializeDate },
			{ typeof(string), SerializeStr },
			{ typeof(TimeSpan), SerializeTimeSpan },
			{ typeof(decimal), SerializeDecimal },
			{ typeof(int), SerializeViaToString },
			{ typeof(short), SerializeViaToString },
			{ typeof(ushort), SerializeViaToString },
			// Nuovi
			{ typeof(DbString), SerializeNoxaString },
			{ typeof(DbDateWn), SerializeNoxaDate },
			{ typeof(DbTimeWn), SerializeNoxaTime },
			{ typeof(DbBool), SerializeNoxaBool },
			{ typeof(DbBoolWn), SerializeNoxaBoolTri },
			// Argo nuovi
			{ typeof(DbIntWn), SerializeNoxaInt },
		};
	}
}
