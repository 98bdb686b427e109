/*
 * Runs a console demo that opens a spelling database from the folder "LDB", or from the single
 * command-line argument, and checks one misspelled word three times under different settings. It
 * prints each verdict, and after the first two checks it prints the suggested candidates with
 * their weights.
 */
using System;
using GalroTia.Linguistics;

namespace CSharp_Example
{
    class Application
    {
        [STAThread]
        static void Main(string[] args)
        {
            // Indexed by the integer value of EResult, so this order must match that enum's values
            // 0 to 3.
            string[] ResultMessage= {"skip","correct","incorrect", "bad"};
            int results_count;
            string LDB_path = "LDB";
            string checking_word = "Computre";
            string required_language = "ENGLISH";
            SpellChecker.EResult check_result;

            try 
            {
                // Only exactly one argument overrides the default folder, and any other count
                // keeps "LDB".
                if( args.Length == 1 ) LDB_path = args[0];
                SpellLicense.SetPath("ISDK_License.xml");

                SpellLDB LDB = new SpellLDB(LDB_path);
                try
                {
                    using SpellChecker spell_checker = new SpellChecker(LDB);

                    check_result = spell_checker.CheckWord(checking_word);
                    Console.WriteLine("{0}\t{1}", checking_word, ResultMessage[(int)check_result]); 
                    // The count reflects the most recent CheckWord call, so it is read again after
                    // each check.
                    results_count = spell_checker.GetCandidateCount();
                                          
                    for(int i=0;i<results_count;++i)
                    {
                        Console.WriteLine("\t{0}\t{1}", spell_checker.GetCandidate(i).Candidate, spell_checker.GetCandidate(i).Weight); 
                    }

                    // Enabled for the language-specific check below, then switched off again
                    // before the third check.
                    spell_checker.AllLanguageProcessing = true;

                    check_result = spell_checker.CheckWord(checking_word, required_language);
                    Console.WriteLine("{0}\t{1}", checking_word, ResultMessage[(int)check_result]); 
                    results_count = spell_checker.GetCandidateCount();                    
                                          
                    for(int i=0;i<results_count;++i)
                    {
                        Console.WriteLine("\t{0}\t{1}", spell_checker.GetCandidate(i).Candidate, spell_checker.GetCandidate(i).Weight); 
                    }

                    spell_checker.AllLanguageProcessing = false;
                    // The OR adds the Roman-number skip flag while keeping any filter flags
                    // already set.
                    spell_checker.SpellFilter |=  SpellChecker.ESkipWord.swRomanNumbers;

                    // Skip words which contain Roman numbers, for instance PC-I
                    check_result = spell_checker.CheckWord(checking_word);
                    Console.WriteLine("{0}\t{1}", checking_word, ResultMessage[(int)check_result]);                    
                }
                finally
                {
                    // Runs after the checker's using scope has ended, and frees the database even
                    // if a check throws.
                    if(LDB!=null) LDB.Dispose();
                }

            }
            catch (SpellException SpellError)
            {
                // This catch comes before the general one so that spell-library errors get their
                // own message.
                Console.WriteLine("Spellchecker Exception: {0}.", SpellError.Message);        
            }	
            catch (Exception error)
            {
                Console.WriteLine("Exception: {0}", error.Message);
                Console.WriteLine("{0}", error.StackTrace);
            }
        }
    }
}
