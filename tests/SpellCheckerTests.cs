/*
 * xUnit tests drive SpellChecker and SpellLDB against a stub language database. They also run the
 * CSharpExample program's entry point and read its console output. SkipFilterTests pairs each
 * SpellFilter flag with one word it skips and one it keeps.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;

using GalroTia.Linguistics;
using Xunit;

public class SpellCheckerTests
{
    internal static readonly string LDB = Path.Combine(AppContext.BaseDirectory, "../../../../stubs/LDB");

    private static string RunExample(string folder)
    {
        StringWriter output = new StringWriter();
        TextWriter previous = Console.Out;
        // Console.Out is swapped for a StringWriter and restored in finally, so an example that
        // throws cannot leave later tests writing into it.
        Console.SetOut(output);
        try
        {
            Assembly.Load("CSharpExample").EntryPoint.Invoke(null, new object[] { new[] { folder } });
        }
        finally
        {
            Console.SetOut(previous);
        }
        // Carriage returns are dropped so splitting on \n yields the same lines for \r\n or \n
        // output.
        return output.ToString().Replace("\r", "");
    }

    [Fact]
    public void ExamplePrintsThreeChecksWithCandidates()
    {
        string[] lines = RunExample(LDB).Split('\n');
        // Indexes of the three lines announcing a Computre check; each slice between two holds one
        // check's candidate lines, and the second block must be longer, e.g. checks at 0, 4 and 10
        // give 6 > 4.
        int[] checks = Enumerable.Range(0, lines.Length).Where(i => lines[i] == "Computre\tincorrect").ToArray();
        Assert.Equal(3, checks.Length);
        Assert.Contains("\tComputer\t0.75", lines[checks[0]..checks[1]]);
        Assert.Contains("\tComputer\t0.75", lines[checks[1]..checks[2]]);
        Assert.True(checks[2] - checks[1] > checks[1] - checks[0], "all-language processing adds German candidates");
    }

    [Fact]
    public void ExampleReportsMissingFolder()
    {
        Assert.StartsWith("Spellchecker Exception: ", RunExample(Path.Combine(LDB, "missing")));
    }

    [Fact]
    public void CorrectWordHasNoCandidates()
    {
        using SpellLDB ldb = new SpellLDB(LDB);
        SpellChecker checker = new SpellChecker(ldb);
        Assert.Equal(SpellChecker.EResult.WORD_CORRECT, checker.CheckWord("computer"));
        Assert.Equal(0, checker.GetCandidateCount());
    }

    [Fact]
    public void MisspelledWordGetsWeightedCandidatesBestFirst()
    {
        using SpellLDB ldb = new SpellLDB(LDB);
        SpellChecker checker = new SpellChecker(ldb);
        Assert.Equal(SpellChecker.EResult.WORD_INCORRECT, checker.CheckWord("Computre"));
        SpellCandidate[] candidates = Enumerable.Range(0, checker.GetCandidateCount()).Select(checker.GetCandidate).ToArray();
        Assert.Equal(0.75, candidates.Single(c => c.Candidate == "Computer").Weight);
        // OrderByDescending is stable, so this passes only if weights never rise along the list;
        // ties keep their place.
        Assert.Equal(candidates.OrderByDescending(c => c.Weight).Select(c => c.Candidate), candidates.Select(c => c.Candidate));
        Assert.Equal(candidates.Length, candidates.Select(c => c.Candidate).Distinct().Count());
    }

    [Fact]
    public void RequiredLanguageIsUsedAndUnknownOneIsAnError()
    {
        using SpellLDB ldb = new SpellLDB(LDB);
        SpellChecker checker = new SpellChecker(ldb);
        Assert.Equal(SpellChecker.EResult.WORD_INCORRECT, checker.CheckWord("Straße"));
        Assert.Equal(SpellChecker.EResult.WORD_CORRECT, checker.CheckWord("Straße", "GERMAN"));
        // The engine's negative result for an unknown language surfaces as a SpellException whose
        // message names that language.
        SpellException error = Assert.Throws<SpellException>(() => checker.CheckWord("Straße", "FRENCH"));
        Assert.Contains("FRENCH", error.Message);
    }

    [Fact]
    public void AllLanguageProcessingAcceptsAnyLanguage()
    {
        using SpellLDB ldb = new SpellLDB(LDB);
        SpellChecker checker = new SpellChecker(ldb);
        checker.AllLanguageProcessing = true;
        Assert.Equal(SpellChecker.EResult.WORD_CORRECT, checker.CheckWord("Straße", "ENGLISH"));
        Assert.Equal(SpellChecker.EResult.WORD_CORRECT, checker.CheckWord("computer", "GERMAN"));
    }

    [Fact]
    public void EmptyWordOrWordWithSpaceIsBad()
    {
        using SpellLDB ldb = new SpellLDB(LDB);
        SpellChecker checker = new SpellChecker(ldb);
        // An empty word or one containing a space yields WORD_BAD rather than a skip or an
        // exception.
        Assert.Equal(SpellChecker.EResult.WORD_BAD, checker.CheckWord(""));
        Assert.Equal(SpellChecker.EResult.WORD_BAD, checker.CheckWord("two words"));
    }

    [Fact]
    public void CandidateCountBeforeAnyCheckThrows()
    {
        using SpellLDB ldb = new SpellLDB(LDB);
        // Before the first CheckWord there is no candidate list to count, and the call throws.
        Assert.Throws<SpellException>(() => new SpellChecker(ldb).GetCandidateCount());
    }
}

public class SkipFilterTests
{
    /// <summary>
    /// The last row shows that with two flags set, a word matching either one is skipped.
    /// </summary>
    [Theory]
    [InlineData(SpellChecker.ESkipWord.ESkipHasUpper, "Computre", "computre")]
    [InlineData(SpellChecker.ESkipWord.ESkipHasNumber, "comput3r", "computre")]
    [InlineData(SpellChecker.ESkipWord.ESkipHasNotAlpha, "comp-utre", "Straße")]
    [InlineData(SpellChecker.ESkipWord.ESkipAllUpper, "NASA", "Nasa")]
    [InlineData(SpellChecker.ESkipWord.swRomanNumbers, "PC-I", "PC-Z")]
    [InlineData(SpellChecker.ESkipWord.swRomanNumbers, "MCMXC", "Mix")]
    [InlineData(SpellChecker.ESkipWord.ESkipCorrectWord, "computer", "computre")]
    [InlineData(SpellChecker.ESkipWord.ESkipHasUpper | SpellChecker.ESkipWord.ESkipHasNumber, "Computre", "computre")]
    public void FlagSkipsOnlyTheWordsItNames(SpellChecker.ESkipWord filter, string skipped, string kept)
    {
        using SpellLDB ldb = new SpellLDB(SpellCheckerTests.LDB);
        SpellChecker checker = new SpellChecker(ldb);
        checker.SpellFilter = filter;
        // The kept word is checked first so the zero count comes from the skipped call, which
        // replaces any candidates the kept word left.
        Assert.NotEqual(SpellChecker.EResult.WORD_SKIP, checker.CheckWord(kept));
        Assert.Equal(SpellChecker.EResult.WORD_SKIP, checker.CheckWord(skipped));
        Assert.Equal(0, checker.GetCandidateCount());
    }
}
