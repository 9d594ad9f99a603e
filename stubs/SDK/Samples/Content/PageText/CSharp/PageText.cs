using System;
using System.IO;
using PDFMosaic;

class PageText
{
    static void Main()
    {
        // The sample data lies two folders above the folder that the sample runs in.
        PDFDocument document = new PDFDocument("../../sample.pdf");
        StreamWriter writer = new StreamWriter("../../PageText.txt");
        for (int i = 0; i < document.Pages.Count; i++)
        {
            writer.WriteLine("Page " + (i + 1) + ":");
            writer.WriteLine(document.Pages[i].GetText());
        }
        writer.Close();
        Console.WriteLine("The text of each page has been saved to PageText.txt.");
    }
}
