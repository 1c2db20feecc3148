// Stand-in for the Boo language runtime (Boo.Lang.Runtime), which no package registry serves:
// the one helper the scripts call, string addition.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
    }
}
