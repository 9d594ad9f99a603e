/*
 * Runs the main Window as the application on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace PDFExamples
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Window());
        }
    }
}
