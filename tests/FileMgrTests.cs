/*
 * Checks FileMgr by calling its non-public static Main through reflection, or by driving an
 * instance's addPattern and search, each inside a fresh temporary folder. Console output is
 * captured and compared with exact strings, so spacing and line breaks are part of every
 * expectation.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;
using Mgr = global::FileMgr.FileMgr;

namespace FileMgr.Tests
{
    public class FileMgrTests
    {
        /// <summary>
        /// Each call makes a new randomly named folder, so tests never see each other's files.
        /// </summary>
        static string newTree()
        {
            string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(root);
            return root;
        }

        /// <summary>
        /// Console.Out is process-wide; the finally block restores it even when act throws.
        /// </summary>
        static string capture(Action act)
        {
            TextWriter old = Console.Out;
            StringWriter sw = new StringWriter();
            Console.SetOut(sw);
            try
            {
                act();
            }
            finally
            {
                Console.SetOut(old);
            }
            return sw.ToString();
        }

        static string main(params string[] args)
        {
            // The args array is wrapped in an object[] so it arrives as Main's single string[]
            // parameter rather than as separate arguments.
            MethodInfo m = typeof(Mgr).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            return capture(() => m.Invoke(null, new object[] { args }));
        }

        [Fact]
        public void mainListsEachFolderWithItsOwnFiles()
        {
            string root = newTree();
            string sub = Path.Combine(root, "sub");
            Directory.CreateDirectory(sub);
            File.WriteAllText(Path.Combine(root, "a.txt"), "");
            File.WriteAllText(Path.Combine(sub, "b.txt"), "");

            // The root folder is listed before its subfolder, each followed by its own files.
            Assert.Equal($"\n  {root}\n    a.txt\n  {sub}\n    b.txt\n\n", main(root));
        }

        [Fact]
        public void mainReportsMissingFolder()
        {
            string missing = Path.Combine(newTree(), "nope");

            Assert.Equal("\n  Path does not exist\n\n", main(missing));
        }

        [Fact]
        public void mainWithNoArgumentListsCurrentFolder()
        {
            string old = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(newTree());
            // The expected path is read back from the current directory instead of reusing the
            // created path.
            string cwd = Directory.GetCurrentDirectory();
            string output;
            try
            {
                File.WriteAllText("a.txt", "");
                output = main();
            }
            finally
            {
                // The old working directory is restored before asserting, so a failure leaves
                // other tests unaffected.
                Directory.SetCurrentDirectory(old);
            }
            Assert.Equal($"\n  {cwd}\n    a.txt\n\n", output);
        }

        [Fact]
        public void addedPatternsReplaceDefaultAndListEachFileOnce()
        {
            string root = newTree();
            File.WriteAllText(Path.Combine(root, "Foo.cs"), "");
            File.WriteAllText(Path.Combine(root, "bar.txt"), "");
            Mgr fm = new Mgr();
            fm.path = root;
            fm.addPattern("*.cs");
            fm.addPattern("F*");

            bool found = false;
            string output = capture(() => found = fm.search());

            Assert.True(found);
            // Foo.cs matches both patterns but is listed once, and bar.txt matches neither.
            Assert.Equal($"\n  {root}\n    Foo.cs", output);
        }
    }
}
