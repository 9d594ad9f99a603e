Imports System
Imports PDFMosaic

Module ExtractText
    Sub Main()
        ' The sample data lies two folders above the folder that the sample runs in.
        Dim document As New PDFDocument("../../sample.pdf")
        document.SaveAsText("../../ExtractText.txt")
        Console.WriteLine("The text of sample.pdf has been saved to ExtractText.txt.")
    End Sub
End Module
