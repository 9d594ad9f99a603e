using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;

namespace PDF2TextConverter
{
    /// <summary>
    /// Entry point. With no arguments it shows the window; with arguments it runs the command-line
    /// mode and shows no window.
    /// </summary>
    class AppStart
    {
        [DllImport("Kernel32.dll")]
        public static extern bool AttachConsole(int processId);

        [STAThread]
        public static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                Application.Run(new MainForm());
            }
            else
            {
                string ProgramPath = Path.GetDirectoryName(Application.ExecutablePath);
                // A Windows Forms program has no console of its own, so output would go nowhere.
                // Passing -1 attaches to the console of the process that launched it, so the
                // Console calls below print in the caller's window.
                // Without a parent console (a file dropped onto the program) there is nothing
                // to clear, and the conversion runs without output.
                if (AttachConsole(-1))                      // Attaches to the console of the parent process
                {
                    // Prepares application for later work:
                    int LineNumber = (int)Math.Ceiling((double)(ProgramPath.Length + 2) / Console.BufferWidth);
                    // The cursor row is read before any clearing, because ClearConsole counts the rows
                    // above it from this position.
                    int InitialNumber = Console.CursorTop;
                    ConsoleMethods.ClearConsole(LineNumber, InitialNumber);
                }

                // Calling command line parser:
                ConsoleMethods.CommandLineParser(args);
                // The caller's shell does not redraw its prompt for a windowed program. Sending
                // Enter makes it print a fresh prompt after the output.
                SendKeys.SendWait("{ENTER}");
            }
        }
    }
}
