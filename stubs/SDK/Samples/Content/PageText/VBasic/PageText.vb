Imports System
Imports System.IO
Imports PDFMosaic

Module PageText
    Sub Main()
        ' The sample data lies two folders above the folder that the sample runs in.
        Dim document As New PDFDocument("../../sample.pdf")
        Dim writer As New StreamWriter("../../PageText.txt")
        For i As Integer = 0 To document.Pages.Count - 1
            writer.WriteLine("Page " & (i + 1) & ":")
            writer.WriteLine(document.Pages(i).GetText())
        Next
        writer.Close()
        Console.WriteLine("The text of each page has been saved to PageText.txt.")
    End Sub
End Module
