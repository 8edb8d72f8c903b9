/*
 * Walks a category directory tree breadth-first and writes a corpus.txt into each category
 * directory. The file comes from a SpamFilter loaded with two corpora: page_*.txt text from inside
 * the category and text from the rest of the tree. Main seeds a static queue with the top-level
 * directories, and each analyze call handles one directory and then enqueues its children. loadrec
 * loads files recursively and caches a clone of each result in a shared dictionary. Every category
 * path must contain the Top segment, because each split on it reads element 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using AnswerCloudKnownObjects.Bayesian;
using System.Collections;

namespace CatgoryCorpusBuilder
{
    class Program
    {

        static string basedir = "C:\\Users\\builder\\Documents\\Visual Studio 2010\\Projects\\ConsoleApplication1\\ConsoleApplication1\\bin\\Debug\\Top";
        static string top = Path.DirectorySeparatorChar + "Top" + Path.DirectorySeparatorChar;
        
        
        /// <summary>
        /// Pending category directories, so parents are handled before their children.
        /// </summary>
        static Queue<string> q = new Queue<string>();
        /// <summary>
        /// Cache keyed by category, directory and exclude flag, kept for the whole run and shared
        /// by every analyze call.
        /// </summary>
        static Dictionary<string, Corpus> Corpuses = new Dictionary<string, Corpus>();

        static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                // Resolves the argument to a full path ending in exactly one separator, so
                // "data\Top" and "data\Top\" give the same base.
                basedir = Path.GetFullPath(args[0]).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            }
            foreach (var item in Directory.GetDirectories(basedir))
            {
                q.Enqueue(item);
            }

            while (q.Count > 0)
            {
                analyze();
            }
        }

        static void analyze()
        {
            var subject = q.Dequeue();
            Console.WriteLine(subject.Split(new string[] { top }, StringSplitOptions.None)[1]);
            Console.WriteLine("=========================================================");

            #region english - english
            SpamFilter spamfilter = new SpamFilter();

            Corpus corpus_rigt = new Corpus();
            Corpus corpus_wrong = new Corpus();

            loadrec(corpus_rigt, subject, subject, false);
            // Builds the contrast corpus from the whole tree under the base, leaving out branches
            // that match the category's levels.
            loadrec(corpus_wrong, subject, basedir, true);

            spamfilter.Load(corpus_wrong, corpus_rigt);
            spamfilter.ToFile(Path.Combine(subject, "corpus.txt"));

            #endregion
            var nextdirs = Directory.GetDirectories(subject);
            foreach (var f in nextdirs)
            {
                q.Enqueue(f);
            }

        }

        static void loadrec(Corpus crp, string cat, string dir, bool exclude)
        {
            // Splitting on the Top segment requires the category path to contain that segment. The
            // remaining parts are its levels below Top.
            var levelino = cat.Split(new string[] { top }, StringSplitOptions.None)[1].Split(Path.DirectorySeparatorChar);

            foreach (var level in levelino)
            {
                // Case-insensitive substring test on the full path, including the part above Top.
                // For category Top\Arts\Music, a path containing "arts" or "music" anywhere, such
                // as Top\Science\MusicTheory, is skipped along with its subdirectories.
                if (dir.ToLower().Contains(level.ToLower()) && exclude)
                {
                    Console.WriteLine("skipped: " + dir.Split(new string[] { top }, StringSplitOptions.None)[1]);
                    return;
                }
            }

            var key = cat + " " + dir + " " + exclude.ToString();

            if (Corpuses.ContainsKey(key))
            {
                crp.Merge(Corpuses[key]);
                Console.WriteLine("Used cache: " + cat.Split(new string[] { top }, StringSplitOptions.None)[1] + " - " + dir.Split(new string[] { top }, StringSplitOptions.None)[1]);
                return;
            }

            var files = Directory.GetFiles(dir, "page_*.txt");
            foreach (var file in files)
            {
                crp.LoadFromFile(file);
            }
            var dirs = Directory.GetDirectories(dir);
            foreach (var d in dirs)
            {
                loadrec(crp, cat, d, exclude);
            }

            // The clone is taken after this directory's files and subdirectories are loaded, and
            // crp may already hold content added before this call.
            Corpuses.Add(key, crp.Clone());
            Console.WriteLine("Built cache: " + cat.Split(new string[] { top }, StringSplitOptions.None)[1] + " - " + dir.Split(new string[] { top }, StringSplitOptions.None)[1]);
            return;
        }
    }
}
