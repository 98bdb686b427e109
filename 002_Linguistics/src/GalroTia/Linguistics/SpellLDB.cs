/*
 * Holds a native spell-check database pointer together with a path string, and exposes both
 * through getters.
 */
using System;

using NsSemSDK;

namespace GalroTia.Linguistics
{
    public sealed partial class SpellLDB : IDisposable
    {
        private unsafe IDestructible* m_spellCheckerDB;

        private string m_ldbPath;

        public string GetLDBPath()
        {
            return m_ldbPath;
        }

        /// <summary>
        /// The stored raw pointer is handed out as is, so the caller and this instance refer to the
        /// same native object.
        /// </summary>
        public unsafe IDestructible* GetSpellCheckerDB()
        {
            return m_spellCheckerDB;
        }

        private void FinalizeNow()
        {
            GC.SuppressFinalize(this);
            Finalize();
        }
    }
}
