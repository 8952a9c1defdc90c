// Replaces Unity's UnityScript runtime (Boo.Lang.Runtime.RuntimeServices): a stand-in, not Unity's or Boo's own code.
using System;
using System.Collections;
using System.Globalization;

namespace Boo.Lang.Runtime
{
	/// <summary>The Boo runtime helpers that converted UnityScript code calls.</summary>
	public static class RuntimeServices
	{
		/// <summary>
		/// Turns value into toType: null stays null, an assignable value is returned as is, a list
		/// becomes a typed array (each element coerced), a dictionary a Hashtable, a primitive is
		/// converted through Convert; otherwise InvalidCastException.
		/// </summary>
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value))
			{
				return value;
			}
			if (toType.IsArray && value is IList)
			{
				IList list = (IList)value;
				Type element = toType.GetElementType();
				System.Array result = System.Array.CreateInstance(element, list.Count);
				for (int i = 0; i < list.Count; i++)
				{
					result.SetValue(Coerce(list[i], element), i);
				}
				return result;
			}
			if (toType == typeof(Hashtable) && value is IDictionary)
			{
				return new Hashtable((IDictionary)value);
			}
			if (value is IConvertible)
			{
				if (toType == typeof(string))
				{
					return Convert.ToString(value, CultureInfo.InvariantCulture);
				}
				if (toType.IsPrimitive || toType == typeof(decimal))
				{
					return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
				}
			}
			throw new InvalidCastException("Cannot coerce " + value.GetType() + " to " + toType + ".");
		}

		/// <summary>
		/// Boo's ==: numbers compare by value across types (1 == 1.0f),
		/// anything else through Equals either way round (so a destroyed engine object equals null).
		/// </summary>
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs == rhs)
			{
				return true;
			}
			if (lhs == null)
			{
				return rhs.Equals(null);
			}
			if (rhs == null)
			{
				return lhs.Equals(null);
			}
			TypeCode l = Type.GetTypeCode(lhs.GetType());
			TypeCode r = Type.GetTypeCode(rhs.GetType());
			if (IsNumeric(l) && IsNumeric(r))
			{
				if (IsFloating(l) || IsFloating(r))
				{
					return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
				}
				return Convert.ToDecimal(lhs) == Convert.ToDecimal(rhs);
			}
			return lhs.Equals(rhs) || rhs.Equals(lhs);
		}

		/// <summary>A number (of any numeric type) as an int; anything else throws InvalidCastException.</summary>
		public static int UnboxInt32(object value)
		{
			if (value is int)
			{
				return (int)value;
			}
			return Convert.ToInt32(CheckNumeric(value), CultureInfo.InvariantCulture);
		}

		/// <summary>A number (of any numeric type) as a float; anything else throws InvalidCastException.</summary>
		public static float UnboxSingle(object value)
		{
			if (value is float)
			{
				return (float)value;
			}
			return Convert.ToSingle(CheckNumeric(value), CultureInfo.InvariantCulture);
		}

		public static string op_Addition(string lhs, string rhs)
		{
			return string.Concat(lhs, rhs);
		}

		public static string op_Addition(string lhs, object rhs)
		{
			return string.Concat(lhs, rhs);
		}

		public static string op_Addition(object lhs, string rhs)
		{
			return string.Concat(lhs, rhs);
		}

		private static object CheckNumeric(object value)
		{
			if (value == null || !(IsNumeric(Type.GetTypeCode(value.GetType())) || value is bool || value is char))
			{
				throw new InvalidCastException("Cannot unbox " + (value == null ? "null" : value.GetType().ToString()) + " as a number.");
			}
			return value;
		}

		private static bool IsNumeric(TypeCode code)
		{
			return code >= TypeCode.SByte && code <= TypeCode.Decimal;
		}

		private static bool IsFloating(TypeCode code)
		{
			return code == TypeCode.Single || code == TypeCode.Double;
		}
	}
}
