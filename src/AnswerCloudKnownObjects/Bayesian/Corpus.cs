/*
 * Counts word-like tokens across text files, one page per file, and combines corpora by adding
 * both the token counts and the page totals; Clone merges this corpus into a new empty one. Tokens
 * stay case-sensitive, exactly as matched.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace AnswerCloudKnownObjects.Bayesian
{
    // Token counts of the pages loaded into it, and how many pages.
    public class Corpus
    {
        /// <summary>
        /// Matches runs of letters, decimal digits, apostrophes and hyphens, so anything else, such
        /// as the comma in "spam,", splits or ends a token.
        /// </summary>
        static Regex token = new Regex("[\\p{L}\\p{Nd}'-]+");

        internal Dictionary<string, int> Tokens = new Dictionary<string, int>();
        internal int Pages;

        public void LoadFromFile(string path)
        {
            foreach (Match m in token.Matches(File.ReadAllText(path)))
            {
                Add(m.Value, 1);
            }
            // Every file counts as one page, even a file with no tokens.
            Pages++;
        }

        public void Merge(Corpus other)
        {
            foreach (var pair in other.Tokens)
            {
                Add(pair.Key, pair.Value);
            }
            Pages += other.Pages;
        }

        public Corpus Clone()
        {
            var copy = new Corpus();
            copy.Merge(this);
            return copy;
        }

        internal int Count(string word)
        {
            int count;
            // An absent word leaves count at zero.
            Tokens.TryGetValue(word, out count);
            return count;
        }

        void Add(string word, int count)
        {
            Tokens[word] = Count(word) + count;
        }
    }
}
