/*
 * Opens a native language database from a folder path passed as NUL-terminated UTF-8, and Finalize
 * deletes it and nulls the pointer so a repeated call deletes nothing.
 */
using System.Text;

namespace GalroTia.Linguistics
{
    public sealed partial class SpellLDB
    {
        /// <summary>
        /// Opens the language database in the folder; a folder with no dictionary throws.
        /// </summary>
        public unsafe SpellLDB(string path)
        {
            m_ldbPath = path;
            fixed (byte* pPath = Encoding.UTF8.GetBytes(path + "\0"))
            {
                m_spellCheckerDB = NativeHelpers.dy((sbyte*)pPath);
            }

            // A null handle means the database could not be opened, so no SpellLDB is constructed
            // without one.
            if (m_spellCheckerDB == null)
            {
                throw new SpellException("Cannot open the language database in '" + path + "'");
            }
        }

        public void Dispose()
        {
            FinalizeNow();
        }

        private unsafe void Finalize()
        {
            if (m_spellCheckerDB != null)
            {
                NativeHelpers.delete(m_spellCheckerDB);
                m_spellCheckerDB = null;
            }
        }
    }
}
