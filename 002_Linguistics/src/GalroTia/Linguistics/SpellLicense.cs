using System.Text;

namespace GalroTia.Linguistics
{
    public class SpellLicense
    {
        /// <summary>
        /// Protected constructor, so instances can only come from derived types.
        /// </summary>
        protected SpellLicense()
        {
        }

        /// <summary>
        /// Hands the license file's path to the engine as UTF-8.
        /// </summary>
        public static unsafe void SetPath(string path)
        {
            fixed (byte* pPath = Encoding.UTF8.GetBytes(path + "\0"))
            {
                NativeHelpers.dz((sbyte*)pPath);
            }
        }
    }
}
