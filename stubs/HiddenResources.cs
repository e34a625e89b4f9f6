// Stand-in: the plug-in hides its own strings and colours behind these accessors, and their
// resources are not part of this source. They are not decoded here: each returns an opaque
// value only, a token made from its arguments (no words, no braces) or an ordinary colour.
using System.Drawing;

namespace CYVIREN.Forms
{
    public static partial class DebugForm
    {
        public static string GetString(long a, int b, int c) => "s" + a + "_" + b + "_" + c;
    }
}

namespace CYVIREN
{
    public static partial class TraceMethods
    {
        public static class Strings
        {
            public static string Get(int a, char b) => "s" + a + "_" + (int)b;
        }

        public static class Colors
        {
            public static Color Get(int a, int b) => SystemColors.ControlText;
        }
    }
}
