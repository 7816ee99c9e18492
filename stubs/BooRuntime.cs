// Stand-in for Boo.Lang.Runtime (not served by NuGet): the two runtime helpers the scripts call.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>Boo's string + anything: the two joined as text.</summary>
		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
		public static string op_Addition(string lhs, object rhs) { return lhs + rhs; }

		/// <summary>Hands the value back when it already is of the type, else converts it.</summary>
		public static object Coerce(object value, Type toType)
		{
			return value == null || toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
		}
	}
}
