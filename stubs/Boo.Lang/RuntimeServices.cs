// A plain stand-in for Boo's runtime (Boo.Lang), which no registry serves: only what the HUD script calls.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// Boo's + on mixed operands: joins both as text, numbers included.
		public static string op_Addition(object lhs, object rhs)
		{
			return string.Concat(lhs, rhs);
		}
	}
}
