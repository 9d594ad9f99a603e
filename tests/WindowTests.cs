/*
 * UI tests open the examples Window against a per-user registry key that points at a library
 * folder and a samples tree, then reach its controls by name. They check the order of the sample
 * tree and the sample data copied to a temp folder. They check the description, picture and source
 * shown for a sample in C# and Visual Basic, and that the last selection returns at the next
 * start. Running a sample must compile the shown source. The view-source button and the help menu
 * must start outside programs, which the tests replace with shell scripts that record their
 * argument.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using PDFExamples;
using Xunit;

namespace Tests
{
    public class WindowTests : IDisposable
    {
        /// <summary>
        /// Resolves to the stubs folder four levels above the test binaries' folder; GetFullPath
        /// removes the .. parts, so the paths match the tree nodes' full-path names string for
        /// string.
        /// </summary>
        private static readonly string Stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs"));
        private static readonly string Samples = Path.Combine(Stubs, "SDK", "Samples");
        /// <summary>
        /// The folder where the tests expect the window to copy the sample data and the library.
        /// </summary>
        private static readonly string TempFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Temp", "PDFExamples");

        private readonly Window m_window;

        // The SDK stand-in's install, as stubs/SDK/register.sh writes it.
        public WindowTests()
        {
            // CreateSubKey opens the key if it already exists, so each run overwrites the two
            // values.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\PDFMosaic"))
            {
                key.SetValue("application", Path.Combine(Stubs, "PDFMosaic", "bin", "Debug", "net48") + Path.DirectorySeparatorChar);
                key.SetValue("samples", Samples);
            }
            m_window = new Window();
            m_window.Show();
        }

        public void Dispose()
        {
            m_window.Dispose();
        }

        private T Find<T>(string name) where T : Control
        {
            // Single throws unless exactly one control of that name exists anywhere below the
            // window, and the cast throws if that control has another type.
            return (T)m_window.Controls.Find(name, true).Single();
        }

        private TreeNode Select(string group, string sample)
        {
            TreeView tree = Find<TreeView>("m_treeExamples");
            // Nodes are keyed by full folder path: a group node by its group folder, and a sample
            // node by its sample folder inside that group.
            tree.SelectedNode = tree.Nodes[Path.Combine(Samples, group)].Nodes[Path.Combine(Samples, group, sample)];
            return tree.SelectedNode;
        }

        [Fact]
        public void TreeListsGroupsGeneralFirstAndCopiesTheSampleData()
        {
            TreeView tree = Find<TreeView>("m_treeExamples");

            // General comes before Content, although alphabetical order would put Content first.
            Assert.Equal(new[] { "General", "Content" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal("ExtractText", tree.Nodes[0].Nodes.Cast<TreeNode>().Single().Text);
            Assert.Equal("PageText", tree.Nodes[1].Nodes.Cast<TreeNode>().Single().Text);
            // The sample data lands directly in the temp folder and the DLL two temp levels below
            // it, so a sample running there reaches ../../sample.pdf.
            Assert.True(File.Exists(Path.Combine(TempFolder, "sample.pdf")));
            Assert.True(File.Exists(Path.Combine(TempFolder, "temp", "temp", "PDFMosaic.dll")));
        }

        [Fact]
        public void SampleShowsDescriptionPictureAndSourceInBothLanguages()
        {
            Select("General", "ExtractText");
            // The description text as the sample folder holds it, line breaks included.
            string description = "This sample opens sample.pdf and saves all of its text into one\ntext file, ExtractText.txt, beside the sample data.\n";

            Assert.StartsWith("This sample opens sample.pdf", Find<RichTextBox>("m_textDescription").Text);
            Assert.NotNull(Find<PictureBox>("m_pictureBox").Image);
            Assert.True(Find<Button>("m_buttonRunSample").Enabled);
            string source = Find<ScintillaNet.Scintilla>("m_scintilla").Text;
            // The C# source opens with the description inside a block comment, followed by the
            // code.
            Assert.StartsWith("/*\nDescription:\n" + description + "\n*/\nusing System;", source);

            Find<RadioButton>("m_radioVBasic").Checked = true;
            source = Find<ScintillaNet.Scintilla>("m_scintilla").Text;
            // In Visual Basic every description line gets an apostrophe: Replace turns each \n
            // into \n', and the heading line reads 'Description.
            Assert.StartsWith("'Description\n'" + description.Replace("\n", "\n'") + "\n\nImports System", source);
        }

        [Fact]
        public void SampleViewedLastIsSelectedAtNextStart()
        {
            // A second window started after this selection must open with the same node selected,
            // matched by its full-path name.
            TreeNode node = Select("Content", "PageText");

            using (Window next = new Window())
            {
                next.Show();
                Assert.Equal(node.Name, ((TreeView)next.Controls.Find("m_treeExamples", true).Single()).SelectedNode.Name);
            }
        }

        // Runs the selected sample, closing any message box that it shows; tells whether one was shown.
        private bool RunSample()
        {
            // PerformClick blocks while the sample runs, and a message box is modal; the 200 ms
            // WinForms timer still ticks inside the modal loop, closes every form other than the
            // main window and records that one appeared.
            bool shown = false;
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != m_window).ToList())
                {
                    shown = true;
                    form.Close();
                }
            };
            timer.Start();
            Find<Button>("m_buttonRunSample").PerformClick();
            // Disposing stops the timer, so it can't close forms during later runs.
            timer.Dispose();
            return shown;
        }

        [Fact]
        public void RunSampleCompilesTheShownSourceAndRunsIt()
        {
            // As the README's start command sets it, so that the sample finds what the library hands on to.
            Environment.SetEnvironmentVariable("MONO_PATH", Path.Combine(Stubs, "PDFMosaic", "bin", "Debug", "net48"));
            // Old outputs are deleted, so each later check sees a file from this run.
            foreach (string file in Directory.GetFiles(TempFolder, "*.txt"))
                File.Delete(file);

            Select("General", "ExtractText");
            // A sample that compiles and runs shows no message box.
            Assert.False(RunSample());
            // ExtractText reads sample.pdf from the temp folder and writes its output beside it.
            Assert.Contains("PDF Mosaic sample document", File.ReadAllText(Path.Combine(TempFolder, "ExtractText.txt")));

            // Visual Basic is checked before PageText is selected, so this run compiles the Visual
            // Basic source shown in the editor.
            Find<RadioButton>("m_radioVBasic").Checked = true;
            Select("Content", "PageText");
            RunSample();
            Assert.Contains("Page 2:\nThis is the text of the second page.", File.ReadAllText(Path.Combine(TempFolder, "PageText.txt")));

            ScintillaNet.Scintilla editor = Find<ScintillaNet.Scintilla>("m_scintilla");
            // Changing the output name in the editor changes the file produced, showing that the
            // run compiles the editor text rather than the sample file on disk.
            editor.Text = editor.Text.Replace("PageText.txt", "Edited.txt");
            RunSample();
            Assert.True(File.Exists(Path.Combine(TempFolder, "Edited.txt")));

            // One extra invalid line breaks the compile: an error box appears and no output is
            // written.
            editor.Text += "Broken line";
            File.Delete(Path.Combine(TempFolder, "Edited.txt"));
            Assert.True(RunSample());
            Assert.False(File.Exists(Path.Combine(TempFolder, "Edited.txt")));

            // More errors than the output pipe holds: the compiler still ends and its errors are shown.
            editor.Text += string.Concat(Enumerable.Repeat(";\nBroken line", 3000));
            // If the compile hasn't ended after 30 seconds, the threading timer marks the test as
            // hung and kills the compiler process matched by its /out:temp.exe argument, so the
            // test fails instead of blocking.
            bool hung = false;
            using (new System.Threading.Timer(state => { hung = true; System.Diagnostics.Process.Start("pkill", "-f /out:temp.exe"); }, null, 30000, System.Threading.Timeout.Infinite))
                Assert.True(RunSample());
            Assert.False(hung);
        }

        // A stand-in for a program that the window starts: it adds its argument as a line to the file
        // "started" in its own folder, which this returns.
        private static string MakeRecorder(string name)
        {
            // The script takes the name of the program it replaces and sits in a fresh folder;
            // WaitForExit makes sure chmod has made it executable before anything calls it.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, name), "#!/bin/sh\necho \"$1\" >> \"$(dirname \"$0\")/started\"\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(folder, name)).WaitForExit();
            return Path.Combine(folder, "started");
        }

        private static string[] WaitForLines(string file, int count)
        {
            // Polls up to 50 times at 100 ms, about five seconds, for at least count lines,
            // because the started program may still be writing; after that it returns whatever is
            // there.
            for (int i = 0; i < 50 && (!File.Exists(file) || File.ReadAllLines(file).Length < count); i++)
                System.Threading.Thread.Sleep(100);
            return File.ReadAllLines(file);
        }

        [Fact]
        public void OpenSampleHandsTheLanguageFolderToTheOpener()
        {
            string started = MakeRecorder("xdg-open");
            // Putting the recorder folder first in PATH makes the name xdg-open resolve to the
            // script.
            Environment.SetEnvironmentVariable("PATH", Path.GetDirectoryName(started) + ":" + Environment.GetEnvironmentVariable("PATH"));

            Select("General", "ExtractText");
            Find<Button>("m_buttonViewSource").PerformClick();

            // The view-source button hands over the sample's folder for the checked language,
            // CSharp when nothing else is checked.
            Assert.Equal(new[] { Path.Combine(Samples, "General", "ExtractText", "CSharp") }, WaitForLines(started, 1));
            Directory.Delete(Path.GetDirectoryName(started), true);
        }

        [Fact]
        public void HelpMenuOpensHelpFileAtItsTopicsOnlyWhenItIsThere()
        {
            string started = MakeRecorder("viewer");
            // MONO_HELP_VIEWER names the program the help items start, here the recorder script.
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", Path.Combine(Path.GetDirectoryName(started), "viewer"));
            string[] items = { "m_viewHelpToolStripMenuItem", "m_gettingStartedToolStripMenuItem", "m_technicalSupportToolStripMenuItem", "m_orderingInformationToolStripMenuItem" };
            ToolStripMenuItem help = (ToolStripMenuItem)m_window.MainMenuStrip.Items["m_helpToolStripMenuItem"];
            string currentDirectory = Directory.GetCurrentDirectory();
            // The help lines refer to help.chm by a relative name, so the current directory
            // becomes the recorder folder, where the file is copied.
            Directory.SetCurrentDirectory(Path.GetDirectoryName(started));
            try
            {
                File.Copy(Path.Combine(Stubs, "Help", "help.chm"), "help.chm");
                foreach (string item in items)
                    help.DropDownItems[item].PerformClick();
                // Each of the four items opens help.chm at its own page; the lines are sorted
                // because the programs can finish in any order.
                Assert.Equal(new[] { "help.chm::/Getting_Started.html", "help.chm::/How_to_purchase_PDF_Mosaic.html", "help.chm::/PDFMosaic.html", "help.chm::/Technical_Support.html" },
                    WaitForLines(started, 4).OrderBy(line => line));

                // With help.chm gone, the clicks must start nothing: after a second the file still
                // holds only the four earlier lines.
                File.Delete("help.chm");
                foreach (string item in items)
                    help.DropDownItems[item].PerformClick();
                System.Threading.Thread.Sleep(1000);
                Assert.Equal(4, File.ReadAllLines(started).Length);
            }
            finally
            {
                // Restored in finally, so later tests don't run from a deleted folder.
                Directory.SetCurrentDirectory(currentDirectory);
                Directory.Delete(Path.GetDirectoryName(started), true);
            }
        }
    }
}
