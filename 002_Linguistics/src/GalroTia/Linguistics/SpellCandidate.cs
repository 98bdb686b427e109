/*
 * Holds one spelling suggestion: the candidate text and a numeric weight.
 */
namespace GalroTia.Linguistics
{
    public sealed class SpellCandidate
    {
        public double Weight;

        public string Candidate;
    }
}
