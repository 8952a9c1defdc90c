// Replaces Unity's UnityScript runtime (Boo.Lang.Runtime.RuntimeServices): a stand-in, not Unity's or Boo's own code.
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;

namespace Boo.Lang.Runtime
{
	/// <summary>The Boo runtime helpers that converted UnityScript code calls.</summary>
	public static class RuntimeServices
	{
		/// <summary>
		/// Turns value into toType: null stays null, an assignable value is returned as is, a list
		/// becomes a typed array (each element coerced), a dictionary a Hashtable, a primitive is
		/// converted through Convert, else a user-defined conversion operator; otherwise InvalidCastException.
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
				if (toType.IsEnum && IsNumeric(Type.GetTypeCode(value.GetType())))
				{
					return Enum.ToObject(toType, value);
				}
				if (toType.IsPrimitive || toType == typeof(decimal))
				{
					return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
				}
			}
			MethodInfo op = FindConversion(toType, value.GetType(), toType) ?? FindConversion(value.GetType(), value.GetType(), toType);
			if (op != null)
			{
				return op.Invoke(null, new object[] { value });
			}
			throw new InvalidCastException("Cannot coerce " + value.GetType() + " to " + toType + ".");
		}

		private static MethodInfo FindConversion(Type owner, Type from, Type to)
		{
			foreach (MethodInfo m in owner.GetMethods(BindingFlags.Public | BindingFlags.Static))
			{
				if ((m.Name == "op_Implicit" || m.Name == "op_Explicit") && to.IsAssignableFrom(m.ReturnType))
				{
					ParameterInfo[] p = m.GetParameters();
					if (p.Length == 1 && p[0].ParameterType.IsAssignableFrom(from))
					{
						return m;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Boo's ==: numbers compare by value across types (1 == 1.0f), arrays element by element,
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
			System.Array la = lhs as System.Array;
			System.Array ra = rhs as System.Array;
			if (la != null && ra != null)
			{
				if (la.Length != ra.Length)
				{
					return false;
				}
				for (int i = 0; i < la.Length; i++)
				{
					if (!EqualityOperator(la.GetValue(i), ra.GetValue(i)))
					{
						return false;
					}
				}
				return true;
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
