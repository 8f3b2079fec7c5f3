// Stand-in for Boo.Lang.Runtime, the Boo language's runtime (not on NuGet): only the member src/ calls.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs) => lhs + rhs;
	}
}
