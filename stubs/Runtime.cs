// Stand-in for the runtime helpers of the scripts' old languages (Boo's RuntimeServices and
// UnityScript's UnityBuiltins), which NuGet does not serve. Numbers use the invariant culture.
using System;
using System.Globalization;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, object rhs)
        {
            return lhs + Convert.ToString(rhs, CultureInfo.InvariantCulture);
        }

        public static bool EqualityOperator(object lhs, object rhs)
        {
            return Equals(lhs, rhs);
        }
    }
}

namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        public static int parseInt(string value)
        {
            return int.Parse(value, CultureInfo.InvariantCulture);
        }

        public static float parseFloat(string value)
        {
            return float.Parse(value, CultureInfo.InvariantCulture);
        }

        public static float parseFloat(int value)
        {
            return value;
        }
    }
}
