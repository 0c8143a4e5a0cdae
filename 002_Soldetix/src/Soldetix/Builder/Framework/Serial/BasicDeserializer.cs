/*
 * Turns the text of a scalar ParsedObject back into a value of the requested type, reading the
 * forms that BasicSerializer writes. Enums are read as a 64-bit integer. Every other supported
 * type is looked up in a static table that maps it to either a plain parser or, for string types,
 * a parser that is also told whether the value was single-quoted. Objects, arrays, quoted values
 * for non-string types and unregistered types are rejected before parsing, and any failure inside
 * the parse step is rewrapped with the type name and raw text.
 */
using Soldetix.Auriga.Db.Types;
using Soldetix.Builder.Framework.Serial;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Soldetix.Builder.Framework.Serial
{
	internal static class BasicDeserializer
	{
		internal static bool IsSupportedType(Type type)
		{
			// Enums need no table entry because Deserialize handles them directly.
			return type.IsEnum || serializers.ContainsKey(type);
		}

		private static bool AcceptQuoted(Type type)
		{
			// Only string and DbString may arrive single-quoted. This lets quoted text be told
			// apart from the unquoted null marker.
			return (type == typeof(string) || type == typeof(DbString));
		}

		internal static object Deserialize(ParsedObject parsedObject, Type objType)
		{
			if (parsedObject.Type == ParsedObject.ParsedType.Object)
				throw ExceptionFactory.BasicDeserializer_ComplexObject(objType.FullName);
			if (parsedObject.Type == ParsedObject.ParsedType.Array)
				throw ExceptionFactory.BasicDeserializer_ArrayObject(objType.FullName);
			// The checks run in this order, so an array of an unregistered type reports the array
			// error, not the unknown-type error.
			if ((parsedObject.Type == ParsedObject.ParsedType.SingleQuoted) && (!AcceptQuoted(objType)))
				throw ExceptionFactory.BasicDeserializer_QuotedValue(objType.FullName);
			if ((!objType.IsEnum) && (!serializers.ContainsKey(objType)))
				throw ExceptionFactory.BasicDeserializer_UnknownType(objType.FullName);

			try
			{
				if (objType.IsEnum)
					return Enum.ToObject(objType, long.Parse(parsedObject.Value));

				FuncRegs regs = serializers[objType];
				// The plain parser is used first; the quote-aware one is tried only when no plain
				// parser is set.
				if (regs.FncDeserializer != null)
					return regs.FncDeserializer(parsedObject.Value);
				if (regs.FncDeserializerQt != null)
					return regs.FncDeserializerQt(parsedObject.Value, parsedObject.Type == ParsedObject.ParsedType.SingleQuoted);
				// Reached only for a table entry with neither delegate set. The catch below also
				// catches this and rewraps it as a parse failure.
				throw ExceptionFactory.BasicDeserializer_NoDeserializer(objType.FullName);
			}
			catch(Exception e)
			{
				// Format, overflow and null-text failures all end here, passed on together with
				// the type name and the raw text.
				throw ExceptionFactory.BasicDeserializer_ParseFailed(e, objType.FullName, parsedObject.Value);
			}
		}

		/// <summary>
		/// Each table entry sets exactly one of these two parser shapes.
		/// </summary>
		class FuncRegs
		{
			public Func<string, object> FncDeserializer;
			public Func<string, bool, object> FncDeserializerQt;
		}

		private static object DeserializeDate(string valueStr)
		{
			// Reverses DateTime.ToBinary, so the Kind is restored along with the ticks.
			return DateTime.FromBinary(long.Parse(valueStr));
		}

		private static object DeserializeStr(string valueStr, bool quoted)
		{
			return DeserializeStrPrv(valueStr, quoted);
		}

		private static object DeserializeNoxaString(string valueStr, bool quoted)
		{
			return (DbString)DeserializeStrPrv(valueStr, quoted);
		}

		private static string DeserializeStrPrv(string valueStr, bool quoted)
		{
			// Gestisco il caso in cui nullo e' possibile
			if ((!quoted) && (valueStr == "null"))
				return string.Empty;
			return valueStr;
		}

		private static object DeserializeInt32(string valueStr)
		{
			return int.Parse(valueStr);
		}

		private static object DeserializeInt16(string valueStr)
		{
			return short.Parse(valueStr);
		}

		private static object DeserializeUInt16(string valueStr)
		{
			return ushort.Parse(valueStr);
		}

		private static object DeserializeDecimal(string valueStr)
		{
			// Invariant culture keeps '.' as the decimal separator, matching SerializeDecimal.
			return decimal.Parse(valueStr, CultureInfo.InvariantCulture);
		}

		private static object DeserializeTimeSpan(string valueStr)
		{
			return TimeSpan.FromTicks(long.Parse(valueStr));
		}

		private static object DeserializeNoxaInt(string valueStr)
		{
			// The nullable variants accept the literal null; any other text must parse, or the
			// call throws.
			return valueStr == "null" ? DbIntWn.Null : (DbIntWn)int.Parse(valueStr);
		}

		private static object DeserializeNoxaDate(string valueStr)
		{
			// Only the day is stored, in the fixed yyyyMMdd pattern; any other layout fails
			// ParseExact.
			return valueStr == "null" ? DbDateWn.Null : (DbDateWn)DateTime.ParseExact(valueStr, "yyyyMMdd", null);
		}

		private static object DeserializeNoxaTime(string valueStr)
		{
			// Date and time are kept down to the second; fractions of a second are not stored.
			return valueStr == "null" ? DbTimeWn.Null : (DbTimeWn)DateTime.ParseExact(valueStr, "yyyyMMddHHmmss", null);
		}

		private static object DeserializeBool(string valueStr)
		{
			switch (valueStr)
			{
				// Only "1" and "0" are accepted; text such as "true" throws.
				case "1": return true;
				case "0": return false;
				default: throw ExceptionFactory.BasicDeserializer_InvalidBool(valueStr);
			}
		}

		private static object DeserializeNoxaBool(string valueStr)
		{
			switch (valueStr)
			{
				case "1": return DbBool.True;
				case "0": return DbBool.False;
				default: throw ExceptionFactory.BasicDeserializer_InvalidBool(valueStr);
			}
		}

		private static object DeserializeNoxaBoolTri(string valueStr)
		{
			switch (valueStr)
			{
				case "1": return DbBoolWn.True;
				case "0": return DbBoolWn.False;
				// The tri-state version accepts null as a third value.
				case "null": return DbBoolWn.Null;
				default: throw ExceptionFactory.BasicDeserializer_InvalidBool(valueStr);
			}
		}

		/// <summary>
		/// Lookup uses the exact runtime type, so a derived type or a Nullable&lt;T&gt; of a listed
		/// type is not found and is reported as unknown.
		/// </summary>
		private static Dictionary<Type, FuncRegs> serializers = new Dictionary<Type, FuncRegs>()
		{
			{ typeof(bool), new FuncRegs { FncDeserializer = DeserializeBool } },
			{ typeof(DateTime), new FuncRegs { FncDeserializer = DeserializeDate } },
			{ typeof(string), new FuncRegs { FncDeserializerQt = DeserializeStr } },
			{ typeof(int), new FuncRegs { FncDeserializer = DeserializeInt32 } },
			{ typeof(short), new FuncRegs { FncDeserializer = DeserializeInt16 } },
			{ typeof(ushort), new FuncRegs { FncDeserializer = DeserializeUInt16 } },
			{ typeof(TimeSpan), new FuncRegs { FncDeserializer = DeserializeTimeSpan } },
			// Nuovi
			{ typeof(decimal), new FuncRegs { FncDeserializer = DeserializeDecimal } },
			{ typeof(DbString), new FuncRegs { FncDeserializerQt = DeserializeNoxaString } },
			{ typeof(DbDateWn), new FuncRegs { FncDeserializer = DeserializeNoxaDate } },
			{ typeof(DbTimeWn), new FuncRegs { FncDeserializer = DeserializeNoxaTime } },
			{ typeof(DbBool), new FuncRegs { FncDeserializer = DeserializeNoxaBool } },
			{ typeof(DbBoolWn), new FuncRegs { FncDeserializer = DeserializeNoxaBoolTri } },
			// Argo Nuove
			{ typeof(DbIntWn), new FuncRegs { FncDeserializer = DeserializeNoxaInt } },
		};
	}
}
