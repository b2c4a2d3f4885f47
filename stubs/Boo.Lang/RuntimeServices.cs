// Stand-in for Boo's runtime helpers (Boo.Lang is not served by the registry): the two that src/ calls.
using System;
using System.Linq;
using System.Reflection;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// null is false, a bool is itself, an object with an implicit bool conversion uses it, any other is true.
		public static bool ToBool(object value)
		{
			if (value == null) return false;
			if (value is bool b) return b;
			var conversion = Conversion(value.GetType(), typeof(bool));
			return conversion == null || (bool)conversion.Invoke(null, new[] { value });
		}

		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			var conversion = Conversion(value.GetType(), toType);
			return conversion != null ? conversion.Invoke(null, new[] { value }) : Convert.ChangeType(value, toType);
		}

		static MethodInfo Conversion(Type from, Type to)
		{
			for (var t = from; t != null; t = t.BaseType)
			{
				var m = t.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => (x.Name == "op_Implicit" || x.Name == "op_Explicit") && x.ReturnType == to
						&& x.GetParameters()[0].ParameterType.IsAssignableFrom(from));
				if (m != null) return m;
			}
			return null;
		}
	}
}
