// Stand-in for the PDF Mosaic library, which is not part of this repository. It holds only the
// members that the programs call; the text is extracted by the PdfPig package.
using System.Collections.Generic;
using System.IO;
using UglyToad.PdfPig;
using UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor;

namespace PDFMosaic
{
    public class PDFPage
    {
        private readonly string m_text;

        public PDFPage(string text)
        {
            m_text = text;
        }

        public string GetText()
        {
            return m_text;
        }
    }

    public class PDFDocument
    {
        public List<PDFPage> Pages = new List<PDFPage>();

        public PDFDocument(string path) : this(path, "")
        {
        }

        // Throws when the file is missing, is no PDF or the password is wrong.
        public PDFDocument(string path, string password)
        {
            using (PdfDocument document = PdfDocument.Open(path, new ParsingOptions { Password = password }))
            {
                foreach (var page in document.GetPages())
                    Pages.Add(new PDFPage(ContentOrderTextExtractor.GetText(page)));
            }
        }

        public void SaveAsText(string path)
        {
            using (StreamWriter writer = new StreamWriter(path))
            {
                foreach (PDFPage page in Pages)
                    writer.WriteLine(page.GetText());
            }
        }
    }
}
