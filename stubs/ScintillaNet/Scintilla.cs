// Stand-in for the ScintillaNet source editor control, whose real one needs a native Windows
// library: a plain editable text box with only the members that PDFExamples uses. It does no
// syntax highlighting, so the language is only kept.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ScintillaNet
{
    public class Scintilla : RichTextBox, ISupportInitialize
    {
        public ConfigurationManager ConfigurationManager { get; } = new ConfigurationManager();

        public MarginCollection Margins { get; } = new MarginCollection();

        public Scintilla()
        {
            AcceptsTab = true;
            WordWrap = false;
            Font = new Font(FontFamily.GenericMonospace, 9F);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class ConfigurationManager
    {
        public string Language { get; set; }
    }

    public class MarginCollection
    {
        public Margin Margin1 { get; } = new Margin();
    }

    public class Margin
    {
        public int Width { get; set; }
    }
}
