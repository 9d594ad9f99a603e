using System;
using PDFMosaic;

class ExtractText
{
    static void Main()
    {
        // The sample data lies two folders above the folder that the sample runs in.
        PDFDocument document = new PDFDocument("../../sample.pdf");
        document.SaveAsText("../../ExtractText.txt");
        Console.WriteLine("The text of sample.pdf has been saved to ExtractText.txt.");
    }
}
