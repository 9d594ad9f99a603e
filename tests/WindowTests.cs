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
        private static readonly string Stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs"));
        private static readonly string Samples = Path.Combine(Stubs, "SDK", "Samples");
        private static readonly string TempFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Temp", "PDFExamples");

        private readonly Window m_window;

        // The SDK stand-in's install, as stubs/SDK/register.sh writes it.
        public WindowTests()
        {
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
            return (T)m_window.Controls.Find(name, true).Single();
        }

        private TreeNode Select(string group, string sample)
        {
            TreeView tree = Find<TreeView>("m_treeExamples");
            tree.SelectedNode = tree.Nodes[Path.Combine(Samples, group)].Nodes[Path.Combine(Samples, group, sample)];
            return tree.SelectedNode;
        }

        [Fact]
        public void TreeListsGroupsGeneralFirstAndCopiesTheSampleData()
        {
            TreeView tree = Find<TreeView>("m_treeExamples");

            Assert.Equal(new[] { "General", "Content" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal("ExtractText", tree.Nodes[0].Nodes.Cast<TreeNode>().Single().Text);
            Assert.Equal("PageText", tree.Nodes[1].Nodes.Cast<TreeNode>().Single().Text);
            Assert.True(File.Exists(Path.Combine(TempFolder, "sample.pdf")));
            Assert.True(File.Exists(Path.Combine(TempFolder, "temp", "temp", "PDFMosaic.dll")));
        }

        [Fact]
        public void SampleShowsDescriptionPictureAndSourceInBothLanguages()
        {
            Select("General", "ExtractText");
            string description = "This sample opens sample.pdf and saves all of its text into one\ntext file, ExtractText.txt, beside the sample data.\n";

            Assert.StartsWith("This sample opens sample.pdf", Find<RichTextBox>("m_textDescription").Text);
            Assert.NotNull(Find<PictureBox>("m_pictureBox").Image);
            Assert.True(Find<Button>("m_buttonRunSample").Enabled);
            string source = Find<ScintillaNet.Scintilla>("m_scintilla").Text;
            Assert.StartsWith("/*\nDescription:\n" + description + "\n*/\nusing System;", source);

            Find<RadioButton>("m_radioVBasic").Checked = true;
            source = Find<ScintillaNet.Scintilla>("m_scintilla").Text;
            Assert.StartsWith("'Description\n'" + description.Replace("\n", "\n'") + "\n\nImports System", source);
        }

        [Fact]
        public void SampleViewedLastIsSelectedAtNextStart()
        {
            TreeNode node = Select("Content", "PageText");

            using (Window next = new Window())
            {
                next.Show();
                Assert.Equal(node.Name, ((TreeView)next.Controls.Find("m_treeExamples", true).Single()).SelectedNode.Name);
            }
        }
    }
}
