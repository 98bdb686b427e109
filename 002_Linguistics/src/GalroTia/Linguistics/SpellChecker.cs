/*
 * Wraps a native spell-check engine as a disposable object. It keeps raw pointers to the checker
 * and its candidate list, a managed candidate array, and the word database the checker uses.
 * Dispose runs DoDispose, then stops the finalizer from running.
 */
using System;

using NsSemSDK;

namespace GalroTia.Linguistics
{
    public sealed partial class SpellChecker : IDisposable
    {
        /// <summary>
        /// Each value is a separate bit, so skip rules combine with OR; for example, ESkipHasUpper
        /// | ESkipHasNumber gives 3.
        /// </summary>
        [Flags]
        public enum ESkipWord
        {
            ESkipNo = 0,
            ESkipHasUpper = 1,
            ESkipHasNumber = 2,
            ESkipCorrectWord = 4,
            ESkipHasNotAlpha = 8,
            ESkipAllUpper = 0x10,
            swRomanNumbers = 0x20
        }

        public enum EResult
        {
            WORD_SKIP,
            WORD_CORRECT,
            WORD_INCORRECT,
            WORD_BAD
        }

        private SpellLDB m_pLDB;

        private unsafe ISpellCheck* m_pSpellCheck;

        private unsafe ICandidateList* m_pCandidateList;

        private SpellCandidate[] m_aCandidate;

        public void Dispose()
        {
            DoDispose();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The null check only shows that a native list exists; the count itself is the managed
        /// array's length.
        /// </summary>
        public unsafe int GetCandidateCount()
        {
            if (m_pCandidateList == null)
            {
                throw new SpellException("Candidate list does not exist.");
            }

            return m_aCandidate.Length;
        }

        /// <summary>
        /// Finalization is suppressed first so the runtime does not run the same cleanup a second
        /// time.
        /// </summary>
        private void FinalizeNow()
        {
            GC.SuppressFinalize(this);
            Finalize();
        }
    }
}
