// Stand-in for the Boo runtime that Unity's compiled scripts call (Boo.Lang is not served by the
// package registry): the callable interface and the runtime helpers the scripts use.
using System;
using System.Globalization;

namespace Boo.Lang
{
	public interface ICallable
	{
		object Call(object[] args);
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>Converts a value to the given type: to text, to a number, or a plain cast.</summary>
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			if (toType == typeof(string)) return Convert.ToString(value, CultureInfo.InvariantCulture);
			return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
		}

		/// <summary>False for null, false, zero and the empty string.</summary>
		public static bool ToBool(object value)
		{
			switch (value)
			{
				case null: return false;
				case bool b: return b;
				case string s: return s.Length > 0;
				case IConvertible c: return Convert.ToDouble(c, CultureInfo.InvariantCulture) != 0;
				default: return true;
			}
		}

		/// <summary>The '+' of the scripts where one side is text: the two joined.</summary>
		public static string op_Addition(object lhs, object rhs)
		{
			if (!(lhs is string) && !(rhs is string))
				throw new InvalidOperationException("op_Addition joins text; neither side is a string");
			return string.Concat(lhs, rhs);
		}
	}
}
