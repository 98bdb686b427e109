/*
 * Wraps a native spell-checking engine whose C++ objects are called through their vtables.
 * CheckWord first applies the SpellFilter flags it can decide locally, then asks the engine. It
 * copies the engine's candidate list into SpellCandidate objects, which GetCandidate returns by
 * index. The native candidate list lives until the next CheckWord or Finalize, and both delete it.
 */
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

using NsSemSDK;

namespace GalroTia.Linguistics
{
    public sealed partial class SpellChecker
    {
        public unsafe SpellChecker(SpellLDB LDB)
        {
            m_pLDB = LDB;
            m_pSpellCheck = NativeHelpers.dx(LDB.GetSpellCheckerDB(), 0);
        }

        /// <summary>
        /// With it on, a word is correct when any language of the database accepts it, and the
        /// candidates come from every language.
        /// </summary>
        public bool AllLanguageProcessing { get; set; }

        public ESkipWord SpellFilter { get; set; }

        public EResult CheckWord(string word)
        {
            return CheckWord(word, null);
        }

        /// <summary>
        /// Checks the word in the required language, or in the database's first one when it is null.
        /// The previous candidate list is released and the new one is read into m_aCandidate.
        /// </summary>
        public unsafe EResult CheckWord(string word, string language)
        {
            // A checker holds one native candidate list at a time: the previous one is deleted
            // before slot 2 of the checker's vtable returns a new one.
            if (m_pCandidateList != null)
            {
                NativeHelpers.delete(m_pCandidateList);
            }

            void** vtable = *(void***)m_pSpellCheck;
            m_pCandidateList = ((delegate* unmanaged[Cdecl]<ISpellCheck*, ICandidateList*>)vtable[2])(m_pSpellCheck);

            sbyte* file = null;
            int line = 0;
            sbyte* message = null;
            // A skipped word never reaches the engine, yet the new list is still read below, so an
            // earlier word's candidates never survive a skip.
            int result = (int)EResult.WORD_SKIP;
            if (!IsSkipped(word))
            {
                // The engine takes NUL-terminated UTF-8; fixing a null array gives a null pointer,
                // which is what a null language sends.
                fixed (byte* pWord = Encoding.UTF8.GetBytes(word + "\0"), pLanguage = language == null ? null : Encoding.UTF8.GetBytes(language + "\0"))
                {
                    result = ((delegate* unmanaged[Cdecl]<ISpellCheck*, sbyte*, sbyte*, int, ICandidateList*, sbyte**, int*, sbyte**, int>)vtable[3])(
                        m_pSpellCheck, (sbyte*)pWord, (sbyte*)pLanguage, AllLanguageProcessing ? 1 : 0, m_pCandidateList, &file, &line, &message);
                }

                // ESkipCorrectWord needs the engine's verdict, so it is applied after the call
                // rather than in IsSkipped.
                if (result == (int)EResult.WORD_CORRECT && (SpellFilter & ESkipWord.ESkipCorrectWord) != 0)
                {
                    result = (int)EResult.WORD_SKIP;
                }
            }

            // Slots 2, 3 and 4 of the list's vtable give its count, the UTF-8 text of candidate i,
            // and its weight.
            void** list = *(void***)m_pCandidateList;
            m_aCandidate = new SpellCandidate[((delegate* unmanaged[Cdecl]<ICandidateList*, int>)list[2])(m_pCandidateList)];
            for (int i = 0; i < m_aCandidate.Length; i++)
            {
                m_aCandidate[i] = new SpellCandidate();
                m_aCandidate[i].Candidate = NativeHelpers.ConvertUTF8(((delegate* unmanaged[Cdecl]<ICandidateList*, int, sbyte*>)list[3])(m_pCandidateList, i), bEncode: true);
                m_aCandidate[i].Weight = ((delegate* unmanaged[Cdecl]<ICandidateList*, int, double>)list[4])(m_pCandidateList, i);
            }

            // Candidates are copied before a negative result throws, so after a SpellException
            // GetCandidate still sees this call's list; file, line and message come from the
            // engine's out parameters.
            if (result < 0)
            {
                throw new SpellException(file, line, message);
            }

            return (EResult)result;
        }

        /// <summary>
        /// The SpellFilter flags that are decided before the dictionary is asked.
        /// </summary>
        private bool IsSkipped(string word)
        {
            ESkipWord filter = SpellFilter;
            return ((filter & ESkipWord.ESkipHasUpper) != 0 && word.Any(char.IsUpper))
                || ((filter & ESkipWord.ESkipHasNumber) != 0 && word.Any(char.IsDigit))
                || ((filter & ESkipWord.ESkipHasNotAlpha) != 0 && !word.All(char.IsLetter))
                || ((filter & ESkipWord.ESkipAllUpper) != 0 && word.Any(char.IsUpper) && !word.Any(char.IsLower))
                || ((filter & ESkipWord.swRomanNumbers) != 0 && word.Split('-').Any(part => part.Length > 0 && Regex.IsMatch(part, @"^M{0,3}(CM|CD|D?C{0,3})(XC|XL|L?X{0,3})(IX|IV|V?I{0,3})\z")));
        }

        public SpellCandidate GetCandidate(int index)
        {
            return m_aCandidate[index];
        }

        private void DoDispose()
        {
            FinalizeNow();
        }

        private unsafe void Finalize()
        {
            // The list is deleted before the checker that produced it, and each pointer is nulled
            // so a second call deletes nothing.
            if (m_pCandidateList != null)
            {
                NativeHelpers.delete(m_pCandidateList);
                m_pCandidateList = null;
            }

            if (m_pSpellCheck != null)
            {
                NativeHelpers.delete(m_pSpellCheck);
                m_pSpellCheck = null;
            }
        }
    }
}
