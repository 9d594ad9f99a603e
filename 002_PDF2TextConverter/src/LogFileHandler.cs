/*
 * Writes one plain-text log for a session from two static lists, Errors and Result, that callers
 * append to before calling WriteToLog. The file is created in a "Log files" folder beside the
 * executable, and its name carries a second-resolution time stamp. Neither list is cleared here,
 * so a later call writes the earlier entries again.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;

namespace PDF2TextConverter
{
    class LogFileHandler
    {
        public static List<string> Errors = new List<string>();

        public static List<string> Result = new List<string>();

        public static void WriteToLog()
        {
            // Month, day, hour, minute and second are zero-padded and read from one clock
            // reading, so the stamp has a fixed length and names one second only.
            string sessionDT = DateTime.Now.ToString("yyyyMMdd_HHmmss", System.Globalization.CultureInfo.InvariantCulture);

            // StreamWriter does not create missing folders, so the folder must exist before the
            // file is opened.
            if (!Directory.Exists(Path.GetDirectoryName(Application.ExecutablePath) + "\\Log files"))
            {
              Directory.CreateDirectory(Path.GetDirectoryName(Application.ExecutablePath) + "\\Log files");
            }
            // This constructor overwrites an existing file, so two calls within the same second
            // leave only the last log.
            StreamWriter mystream =new StreamWriter(Path.GetDirectoryName(Application.ExecutablePath) + "\\Log files\\SessionLog(" + sessionDT + ").LOG");

            mystream.WriteLine("PDF2Text Pilot, (c) Northwind Studio. Visit us at http://www.northwind-studio.example and http://www.northwind-tools.example/");

            mystream.WriteLine("Log-file for session - " + sessionDT);
            mystream.WriteLine();

            // An empty list gets a fallback sentence in place of entries.
            if (Errors.Count > 0)
            {
                mystream.WriteLine("The following errors has been occured during session: ");

                for (int i = 0; i < Errors.Count; i++)
                {
                    mystream.WriteLine(Errors[i]);
                }
            }
            else
                mystream.WriteLine("There were no errors occured during session.");

            mystream.WriteLine();

            if (Result.Count > 0)
            {
                mystream.WriteLine("Session ended with the following results: ");

                for (int i = 0; i < Result.Count; i++)
                {
                    mystream.WriteLine(Result[i]);
                }
            }
            else
               mystream.WriteLine("Nothing has been converted.");

            mystream.WriteLine();

            mystream.WriteLine("Summary: ");
            // The counts are the list lengths, so repeated messages are counted each time.
            mystream.WriteLine(Errors.Count + " errors and "
                    + Result.Count + " successful results appeared during session.");

            // Close flushes the buffered text; without it the file could stay empty or incomplete.
            mystream.Close();
        }

    }
}
