/*
 * Each test builds small text files in a fresh temporary directory, then checks the exact lines
 * that the filter or the program writes.
 */
using System;
using System.IO;
using AnswerCloudKnownObjects.Bayesian;
using Xunit;

namespace CatgoryCorpusBuilder.Tests
{
    public class CorpusBuilderTests
    {
        /// <summary>
        /// Creates the directory, including any missing parents, writes the text and returns the
        /// file path.
        /// </summary>
        static string Write(string dir, string name, string text)
        {
            Directory.CreateDirectory(dir);
            var path = Path.Combine(dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void FilterLeavesOutRareTokensWeighsGoodDoubleAndClamps()
        {
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            var good = new Corpus();
            var bad = new Corpus();
            // Good gets two pages holding ham 3 and mid 1, and bad gets two pages holding spam 5,
            // mid 3 and rare 4.
            good.LoadFromFile(Write(dir, "g1", "ham ham mid"));
            good.LoadFromFile(Write(dir, "g2", "ham"));
            bad.LoadFromFile(Write(dir, "b1", "spam spam spam mid mid"));
            bad.LoadFromFile(Write(dir, "b2", "spam, spam mid rare rare rare rare"));

            var filter = new SpamFilter();
            filter.Load(good, bad);
            filter.ToFile(Path.Combine(dir, "out.txt"));

            // For ham, fg = min(1, 6/2) = 1 and fb = 0, so the score 0 clamps to 0.01; for spam,
            // fb = 1 and fg = 0, so 1 clamps to 0.99.
            Assert.Equal(new[] { "ham 0.01", "mid 0.5", "spam 0.99" }, File.ReadAllLines(Path.Combine(dir, "out.txt")));
        }

        [Fact]
        public void ProgramWritesCorpusForEveryCategory()
        {
            var top = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "Top");
            var arts = Path.Combine(top, "Arts");
            var music = Path.Combine(arts, "Music");
            var science = Path.Combine(top, "Science");
            Write(arts, "page_1.txt", "paint paint brush");
            Write(arts, "page_2.txt", "paint paint paint");
            Write(music, "page_1.txt", "guitar guitar guitar");
            Write(music, "page_2.txt", "guitar guitar drum");
            Write(science, "page_1.txt", "atom atom atom");
            Write(science, "page_2.txt", "atom atom cell");
            Write(science, "notes.txt", "secret secret secret secret secret");

            // Invokes the static entry point of the assembly that holds Corpus, passing the Top
            // directory as its only argument.
            typeof(Corpus).Assembly.EntryPoint.Invoke(null, new object[] { new[] { top } });

            Assert.Contains("paint 0.99", File.ReadAllLines(Path.Combine(arts, "corpus.txt")));
            // No secret line is expected, so notes.txt must not count toward Science, and the
            // one-off words brush, drum and cell fall below the five-count cutoff.
            Assert.Equal(new[] { "atom 0.99", "guitar 0.01", "paint 0.01" }, File.ReadAllLines(Path.Combine(science, "corpus.txt")));
            // No paint line is expected here, even though the Arts pages hold five paint tokens.
            Assert.Equal(new[] { "atom 0.01", "guitar 0.99" }, File.ReadAllLines(Path.Combine(music, "corpus.txt")));
        }
    }
}
