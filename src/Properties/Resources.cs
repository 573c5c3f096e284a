/*
 * The side menu's icons, read from placeholder PNGs embedded in the assembly.
 */
using System.Drawing;

namespace jaldemex.Properties
{
    internal static class Resources
    {
        /// <summary>
        /// The manifest name is built from the argument. For example, "cms" becomes
        /// "jaldemex.Properties.cms.png". If no resource has that name, the stream is null and the
        /// Bitmap constructor throws.
        /// </summary>
        private static Bitmap load(string name)
        {
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("jaldemex.Properties." + name + ".png"));
        }
        /// <summary>
        /// Each property read loads and returns a new Bitmap, because nothing is cached.
        /// </summary>
        internal static Bitmap cms => load("cms");
        internal static Bitmap qunfa => load("qunfa");
        internal static Bitmap tools => load("tools");
        internal static Bitmap setting => load("setting");
        internal static Bitmap cms1 => load("cms1");
        internal static Bitmap qunfa1 => load("qunfa1");
        internal static Bitmap tools1 => load("tools1");
        internal static Bitmap setting1 => load("setting1");
    }
}
