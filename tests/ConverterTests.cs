/*
 * xUnit tests drive the PDF-to-text converter through its command-line parser and its window,
 * using PDFs built with PdfPig in a fresh temporary folder. For each test, the constructor makes
 * that folder the current directory, writes three one-page PDFs, copies a password-protected one
 * and writes a list file naming a.pdf and the sub folder. Dispose restores the directory and
 * deletes the folder. Parallel runs are off because the tests change the process's current
 * directory, its console output and the static LogFileHandler lists.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PDF2TextConverter;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class ConverterTests : IDisposable
    {
        /// <summary>
        /// A random name under the temp path keeps each test's files apart from earlier runs.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        /// <summary>
        /// Saved before the constructor changes it, so Dispose can put it back.
        /// </summary>
        private readonly string m_oldDirectory = Directory.GetCurrentDirectory();

        // Each test works in a folder of its own, with a.pdf and sub/b.pdf, sub/c.pdf; path mode
        // takes paths relative to it.
        public ConverterTests()
        {
            Directory.CreateDirectory(Path.Combine(m_dir, "sub"));
            Directory.CreateDirectory(Path.Combine(m_dir, "out"));
            Directory.SetCurrentDirectory(m_dir);
            MakePdf("a.pdf", "Alpha text");
            MakePdf("sub/b.pdf", "Bravo text");
            MakePdf("sub/c.pdf", "Charlie text");
            // protected.pdf comes from the Data folder beside the test binaries; the password test
            // relies on its password and its text.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "protected.pdf"), "protected.pdf");
            // Absolute paths, so the list resolves the same from any current directory; the sub
            // line stands for both b.pdf and c.pdf.
            File.WriteAllText("list.txt", Path.Combine(m_dir, "a.pdf") + "\n" + Path.Combine(m_dir, "sub") + "\n");
            // Cleared because the lists are static and would still hold entries from earlier
            // tests.
            LogFileHandler.Errors.Clear();
            LogFileHandler.Result.Clear();
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(m_oldDirectory);
            Directory.Delete(m_dir, true);
        }

        internal static void MakePdf(string path, string text)
        {
            // Builds one A4 page holding the text in 12-point Helvetica, placed 50 by 700 points
            // from the page's lower-left corner, where PDF coordinates start.
            PdfDocumentBuilder builder = new PdfDocumentBuilder();
            var font = builder.AddStandard14Font(Standard14Font.Helvetica);
            builder.AddPage(UglyToad.PdfPig.Content.PageSize.A4).AddText(text, 12, new PdfPoint(50, 700), font);
            File.WriteAllBytes(path, builder.Build());
        }

        // Runs the command line as AppStart hands it on and returns what it printed.
        private static string Run(params string[] args)
        {
            // Console output goes into a buffer and is restored in finally, so a throwing parser
            // can't leave later tests printing into it.
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            try
            {
                ConsoleMethods.CommandLineParser(args);
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        [Fact]
        public void HelpPrintsTheCommandFormat()
        {
            // Running with /? must print the list-file command form.
            Assert.Contains("PDF2TextConverter.exe /convert SourceList /saveto DestinationFolder", Run("/?"));
        }

        [Fact]
        public void ListFileConvertsEachPdfOfFilesAndFolders()
        {
            // Two list lines give three outputs: a.pdf itself, and b.pdf and c.pdf found through
            // the sub folder, each named after its PDF with .txt.
            Run("/convert", "list.txt", "/saveto", "out");

            Assert.Contains("Alpha text", File.ReadAllText("out/a.txt"));
            Assert.Contains("Bravo text", File.ReadAllText("out/b.txt"));
            Assert.Contains("Charlie text", File.ReadAllText("out/c.txt"));
        }

        [Fact]
        public void ListFileWithAllToOneWritesOneFile()
        {
            // -AllToOne merges every source into one file whose name starts with "Extracted text
            // (", so out must hold exactly one file.
            Run("/convert", "list.txt", "/saveto", "out", "-AllToOne");

            string[] files = Directory.GetFiles("out");
            Assert.Single(files);
            Assert.StartsWith("Extracted text (", Path.GetFileName(files[0]));
            string text = File.ReadAllText(files[0]);
            Assert.Contains("Alpha text", text);
            Assert.Contains("Charlie text", text);
        }

        [Fact]
        public void PathsConvertToFolderToOneFileAndToPairedFiles()
        {
            // Path mode with one existing folder as target writes one .txt per source, including
            // the PDFs in sub.
            Run("a.pdf", "sub", "/to", "out");
            Assert.Equal(new[] { "a.txt", "b.txt", "c.txt" }, Directory.GetFiles("out").Select(Path.GetFileName).OrderBy(n => n));

            // A single target file name merges all sources into that file.
            Run("a.pdf", "sub/b.pdf", "/to", "all.txt");
            Assert.Contains("Bravo text", File.ReadAllText("all.txt"));
            Assert.Contains("Alpha text", File.ReadAllText("all.txt"));

            // As many targets as sources pairs them in order: a.pdf goes to x.txt and b.pdf to
            // y.txt.
            Run("a.pdf", "sub/b.pdf", "/to", "x.txt", "y.txt");
            Assert.Contains("Alpha text", File.ReadAllText("x.txt"));
            Assert.Contains("Bravo text", File.ReadAllText("y.txt"));
        }

        [Fact]
        public void PasswordOpensProtectedPdfAndWrongOneIsReported()
        {
            // The password switch follows the file it opens, and the expected text is the content
            // of the copied protected PDF.
            Run("protected.pdf", "-password:secret", "/to", "out");
            Assert.Contains("Hello sample world", File.ReadAllText("out/protected.txt"));
            // Deleted so that the next run's failure shows as the file's absence.
            File.Delete("out/protected.txt");

            // A wrong password is printed as an error that names the file, and no output file is
            // written.
            string output = Run("protected.pdf", "-password:wrong", "/to", "out");
            Assert.Contains("ERROR: Cannot process the file: \"protected.pdf\"", output);
            Assert.False(File.Exists("out/protected.txt"));

            // A file given twice is converted once, and the files after it keep their own passwords.
            Run("a.pdf", "a.pdf", "protected.pdf", "-password:secret", "/to", "out");
            Assert.Contains("Hello sample world", File.ReadAllText("out/protected.txt"));
            Run("a.pdf", "a.pdf", "protected.pdf", "-password:secret", "/to", "all.txt");
            Assert.Contains("Hello sample world", File.ReadAllText("all.txt"));
            // In the paired form the duplicate a.pdf is dropped, leaving two sources for two
            // targets, so protected.pdf lands in y.txt.
            Run("a.pdf", "a.pdf", "protected.pdf", "-password:secret", "/to", "x.txt", "y.txt");
            Assert.Contains("Hello sample world", File.ReadAllText("y.txt"));
        }

        /// <summary>
        /// Each case gives the expected message, then the arguments. For example, /convert without
        /// /saveto is a format error, /proc exists but refuses a new file, and three targets for
        /// two sources don't match.
        /// </summary>
        [Theory]
        [InlineData("ERROR: Invalid command: /bogus", "/bogus")]
        [InlineData("ERROR: Invalid format of commands", "/convert", "list.txt")]
        [InlineData("ERROR: The file \"missing.txt\" doesn't exist.", "/convert", "missing.txt", "/saveto", "out")]
        [InlineData("ERROR: The directory \"nowhere\" doesn't exist.", "/convert", "list.txt", "/saveto", "nowhere")]
        [InlineData("ERROR: Invalid parameter: -some", "/convert", "list.txt", "/saveto", "out", "-some")]
        [InlineData("ERROR: Cannot write to the directory: \"/proc\"", "/convert", "list.txt", "/saveto", "/proc")]
        [InlineData("ERROR: Cannot find file or folder \"missing.pdf\"", "missing.pdf", "/to", "out")]
        [InlineData("ERROR: Unable to create file: \"nowhere/x.txt\"", "a.pdf", "/to", "nowhere/x.txt")]
        [InlineData("ERROR: The number of input files doesn't match", "a.pdf", "sub/b.pdf", "/to", "x.txt", "y.txt", "z.txt")]
        public void ErrorsArePrintedWithTheHelpHint(string error, params string[] args)
        {
            string output = Run(args);

            Assert.Contains(error, output);
            Assert.Contains("Please, use \"/?\" command to get help.", output);
            // A missing out/a.txt shows that the cases whose sources include a.pdf stopped before
            // converting it.
            Assert.False(File.Exists("out/a.txt"));
        }

        [Fact]
        public void SessionLogHoldsErrorsResultsAndCounts()
        {
            // Adds a fourth list line that names no file, giving one error beside the three
            // converted PDFs.
            File.AppendAllText("list.txt", "missing.pdf\n");
            // The session log is expected in a Log files folder beside the running executable, not
            // in the test folder.
            string logFolder = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Log files");

            Run("/convert", "list.txt", "/saveto", "out");

            // Takes the newest SessionLog(*).LOG by write time, since earlier runs leave their
            // logs in the same folder.
            string log = File.ReadAllText(Directory.GetFiles(logFolder, "SessionLog(*).LOG").OrderBy(File.GetLastWriteTime).Last());
            Assert.Contains("ERROR: Cannot find file or folder \"missing.pdf\"", log);
            // A success line carries the source path as the converter received it, here the
            // absolute path from the list file.
            Assert.Contains("Text from \"" + Path.Combine(m_dir, "a.pdf") + "\" has been successfully extracted...", log);
            // The summary counts the one missing file and the three converted PDFs a, b and c.
            Assert.Contains("1 errors and 3 successful results appeared during session.", log);
        }

        [Fact]
        public void WindowConvertsListedPdfsIntoFolder()
        {
            // The form is created but not shown; ConvertFiles reads the file list and the
            // destination box, which this test fills directly through their internal fields.
            using (MainForm form = new MainForm())
            {
                form.m_listFiles.Items.Add(Path.Combine(m_dir, "a.pdf"));
                form.m_listFiles.Items.Add(Path.Combine(m_dir, "sub/b.pdf"));
                // A relative destination resolves against the current directory, which is the test
                // folder.
                form.m_textDestination.Text = "out";

                // With no errors, the message is only the count line.
                Assert.Equal("2 file(s) converted.", form.ConvertFiles());
            }
            Assert.Contains("Alpha text", File.ReadAllText("out/a.txt"));
            Assert.Contains("Bravo text", File.ReadAllText("out/b.txt"));
        }

        [Fact]
        public void WindowRefusesFolderItCannotWriteTo()
        {
            using (MainForm form = new MainForm())
            {
                form.m_listFiles.Items.Add(Path.Combine(m_dir, "a.pdf"));
                // /proc exists, so the existence check passes, but creating a file there fails, so
                // the write probe refuses it.
                form.m_textDestination.Text = "/proc";

                Assert.StartsWith("Cannot write to the directory \"/proc\"", form.ConvertFiles());
            }
            // The refusal comes before the log lists are touched, so they stay as the constructor
            // cleared them.
            Assert.Empty(LogFileHandler.Result);
        }
    }
}
