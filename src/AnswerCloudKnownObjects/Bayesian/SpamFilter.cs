/*
 * Turns a good and a bad corpus into one score per token, then writes one line per token: the
 * token, a space and an invariant-culture number, in ordinal key order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace AnswerCloudKnownObjects.Bayesian
{
    // Token probabilities after Paul Graham's "A Plan for Spam": the chance that a page
    // holding the token belongs to the bad corpus.
    public class SpamFilter
    {
        SortedDictionary<string, double> probabilities = new SortedDictionary<string, double>(StringComparer.Ordinal);

        public void Load(Corpus good, Corpus bad)
        {
            foreach (var word in good.Tokens.Keys.Union(bad.Tokens.Keys))
            {
                // Good occurrences count double, and tokens under a weighted total of five are
                // skipped: rare (0 + 4) is dropped, while mid (2·1 + 3 = 5) stays.
                var g = 2 * good.Count(word);
                var b = bad.Count(word);
                if (g + b < 5)
                {
                    continue;
                }
                var fg = Frequency(g, good.Pages);
                var fb = Frequency(b, bad.Pages);
                // Both frequencies are capped at 1 first, so mid gives 1/(1+1) = 0.5, and every
                // score is clamped to 0.01–0.99.
                probabilities[word] = Math.Max(0.01, Math.Min(0.99, fb / (fg + fb)));
            }
        }

        public void ToFile(string path)
        {
            File.WriteAllLines(path, probabilities.Select(p => p.Key + " " + p.Value.ToString(CultureInfo.InvariantCulture)));
        }

        static double Frequency(int count, int pages)
        {
            return pages == 0 ? 0 : Math.Min(1, (double)count / pages);
        }
    }
}
