/*
 * Lists the files matching a set of wildcard patterns throughout a directory tree, printing each
 * directory path followed by the names of its matching files. Main takes the root from the first
 * argument or uses the current directory. search checks that the root exists, makes it absolute
 * and starts the recursive walk in find. The shared files list holds one directory's matches at a
 * time.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace FileMgr
{
    public class FileMgr
    {
        public string path { get; set; }
        public List<string> patterns { get; set; } = new List<string>();
        public List<string> files { get; set; } = new List<string>();
        public FileMgr ()
        {
            patterns.Add("*.*");
            path = ".";
        }
        public void addPattern(string patt)
        {
            // The default "*.*" is dropped on the first added pattern, so adding "*.cs" searches
            // only for "*.cs" rather than for everything.
            if(patterns.Count == 1 && patterns[0] == "*.*")
                patterns.Clear();
            patterns.Add(patt);
        }
        public bool search()
        {
            if(!Directory.Exists(path))
            {
                Console.Write("\n  Path does not exist");
                return false;
            }
            else
            {
                // Making path absolute means every printed directory is a full path.
                path = Path.GetFullPath(path);
                files.Clear();
                find(path);
                return true;
            }
        }
        public bool find(string searchPath)
        {
            Console.Write("\n  {0}", searchPath);

            foreach (string patt in patterns)
            {
                string[] f;
                try
                {
                    f = Directory.GetFiles(searchPath, patt);
                }
                catch (UnauthorizedAccessException)
                {
                    return false;
                }
                // Skipping names already collected keeps a file matched by two patterns, such as
                // "*.cs" and "*.*", from printing twice.
                files.AddRange(Array.FindAll(f, file => !files.Contains(file)));
            }

            foreach (string file in files)
            {
                string filename = Path.GetFileName(file);
                Console.Write("\n    {0}", filename);
            }
            // Clearing here keeps each directory's listing separate, so files is empty once search
            // returns.
            files.Clear();
            string[] d = Directory.GetDirectories(searchPath);
            foreach (string dir in d)
            {
                if(dir == "." || dir == "..")
                {
                    continue;
                }
                find(dir);
            }
            return true;
        }

        static void Main(string[] args)
        {
            string root = ".";
            if (args.Length != 0)
            {
                root = args[0];
            }

            FileMgr fm = new FileMgr();
            fm.path = root;
            fm.search();
            Console.Write("\n\n");
        }
    }
}
