/*
 * Runs the program's command-line conversions. It parses the arguments, gathers PDF paths from
 * single files, folders or a list file, drops repeated paths, checks that outputs can be written,
 * and extracts text with PDFMosaic into separate or combined .txt files. CommandLineParser chooses
 * the form by the first character of the first argument: a '/' sends the call to
 * CommandLineListConverter, anything else to CommandLineConverter with its "/to" destinations.
 * Every outcome is printed and added to the shared LogFileHandler Errors and Result lists, and the
 * parser's decisions depend on how many errors those lists hold. ClearConsole and ClearConsoleLine
 * move the cursor to blank rows of the console.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;

namespace PDF2TextConverter
{
    public class ConsoleMethods
    {
        // Method that converts PDFs from source list to destination files:
        public static void CommandLineConverter(List<string> SourceList, List<string> SourcePasswordList, List<string> DestList)
        {
            // At most one of these flags is set, and only when exactly one destination was given
            // and at least one input remains. With both false, the destinations are treated as one
            // output path per input.
            bool DestinationIsFile = false;
            bool DestinationIsDirectory = false;
            // FilesList and PasswordsList are kept index-aligned: each entry added to one gets
            // exactly one entry in the other, which RemoveDuplicates and the conversion loops rely
            // on.
            List<string> FilesList = new List<string>();        // For creating input file list (processing duplicates)
            List<string> PasswordsList = new List<string>();         // For creating input password list (processing duplicates)

            // SourceList and SourcePasswordList are parallel, so the password of the i-th path is
            // read at the same index. A path that is missing is reported and skipped without
            // stopping the remaining sources.
            for (int i = 0; i < SourceList.Count; i++)
            {
                if (File.Exists(SourceList[i]))                                            // Add file
                {
                    FilesList.Add(SourceList[i]);
                    PasswordsList.Add(SourcePasswordList[i]);
                }
                else
                {
                    // A folder contributes only its top-level *.pdf files, each paired with an
                    // empty password, so PDFs found this way are opened without a password.
                    if (Directory.Exists(SourceList[i]))                                    // Add all PDFs from folder
                    {
                        try
                        {
                            FilesList.AddRange(Directory.GetFiles(SourceList[i], "*.pdf", System.IO.SearchOption.TopDirectoryOnly));
                            // The folder is listed a second time here only to count its PDFs, so
                            // that one empty password is added for each file found.
                            for (int j = 0; j < Directory.GetFiles(SourceList[i], "*.pdf", System.IO.SearchOption.TopDirectoryOnly).Length; j++)
                            {
                                PasswordsList.Add("");
                            }
                        }
                        catch
                        {
                            // A folder that cannot be listed is logged and skipped, and the loop
                            // moves on to the next source.
                            Console.WriteLine("ERROR: Unable to read files from folder \"" + SourceList[i] + "\"");
                            LogFileHandler.Errors.Add("ERROR: Unable to read files from folder \"" + SourceList[i] + "\"");
                        }
                    }
                    else
                    {
                        Console.WriteLine("ERROR: Cannot find file or folder \"" + SourceList[i] + "\"");
                        LogFileHandler.Errors.Add("ERROR: Cannot find file or folder \"" + SourceList[i] + "\"");
                    }
                }
            }

            // Duplicates are matched by the exact path string, so paths that differ only in letter
            // case or form are both kept. The first occurrence and its password are the ones that
            // remain.
            ConsoleMethods.RemoveDuplicates(FilesList, PasswordsList);             // Remove duplicate files with their passwords

            // Example: two inputs with one destination that is an existing folder select directory
            // mode. Two inputs with one path that is not a folder put all text into that one file.
            // Two inputs with two destinations select one-to-one list mode.
            if (DestList.Count == 1 && FilesList.Count > 0)
            {
                if (Directory.Exists(DestList[0]))                  // SINGLE DIRECTORY
                {
                    DestinationIsDirectory = true;
                }
                else                                                // SINGLE TEXT FILE
                {
                    DestinationIsFile = true;
                }
            }
            else
            {
                // Reached with zero inputs or with a destination count other than one. Only the
                // zero-input case stops here; any other count falls through to list mode, where an
                // empty DestList fails the count check.
                if (FilesList.Count == 0)
                {
                    Console.WriteLine("ERROR: There are no files to convert!");
                    LogFileHandler.Errors.Add("ERROR: There are no files to convert!");
                    Console.WriteLine("Text extraction hasn't been completed! Some errors occured!");
                    LogFileHandler.WriteToLog();
                    return;
                }
            }
            if (DestinationIsDirectory)                             // MULTIPLE TEXT FILES FROM DIRECTORY
            {
                // Checking directory for write access:
                bool WriteAccess = MainForm.CheckDirectoryAccess(DestList[0]);
                // Write access is checked before any PDF is opened, so a folder that cannot be
                // written aborts the whole batch instead of failing file by file.
                if (!WriteAccess)
                {
                    string Message = "ERROR: Cannot write to the directory: \"" + DestList[0] + "\".\nPlease choose another directory for converted files!";
                    Console.WriteLine(Message);
                    LogFileHandler.Errors.Add("ERROR: Cannot write to the directory: " + DestList[0]);
                    LogFileHandler.Errors.Add("Conversion has been aborted! Files haven't been processed!");
                    LogFileHandler.WriteToLog();
                    return;                                     // Stop processing files
                }

                //Converting:
                PDFMosaic.PDFDocument Document;
                FileInfo InfoFile;
                List<string> FilesProcessed = new List<string>();
                // Each output is named after its PDF, with .txt in place of the extension. For
                // example, C:\in\report.pdf with destination D:\out gives D:\out\report.txt.
                string FolderFilesTransfer = DestList[0] + "\\";

                FilesProcessed.Clear();
                for (int i = 0; i < FilesList.Count; i++)
                {
                    // A failure on one PDF, whether in opening it with its password or in saving
                    // its text, is logged, and the loop continues with the next file.
                    try
                    {
                        Document = new PDFMosaic.PDFDocument(FilesList[i], PasswordsList[i]);
                        InfoFile = new FileInfo(FilesList[i]);
                        Document.SaveAsText(FolderFilesTransfer + Path.GetFileNameWithoutExtension(InfoFile.FullName) + ".txt");
                        FilesProcessed.Add(FolderFilesTransfer + Path.GetFileNameWithoutExtension(InfoFile.FullName) + ".txt");
                        Console.WriteLine("Text from \"" + FilesList[i] + "\" has been successfully extracted...");
                        LogFileHandler.Result.Add("Text from \"" + FilesList[i] + "\" has been successfully extracted...");
                    }
                    catch
                    {
                        Console.WriteLine("ERROR: Cannot process the file: \"" + FilesList[i] + "\". File may be corrupted or the password is wrong!");
                        LogFileHandler.Errors.Add("ERROR: Cannot process the file: \"" + FilesList[i] + "\". File may be corrupted or the password is wrong!");
                    }
                }
            }
            else
            {
                if (DestinationIsFile)                          // SINGLE TEXT FILE FROM FILE/FILES
                {
                    bool Error = false;
                    // Each destination is probed by creating it, writing one byte and deleting it,
                    // so write rights are proved before any PDF is read. FileMode.Create also
                    // truncates any file already at that path, and the probe then removes it.
                    foreach (string Dest in DestList)
                    {
                        bool Ok = false;
                        try
                        {
                            using (FileStream FileStreamWrite = new FileStream(Dest, FileMode.Create, FileAccess.Write))
                            {
                                FileStreamWrite.WriteByte(0xFF);
                            }
                            // Ok becomes true only when the probe file exists afterwards and is
                            // deleted. A missing file or any exception marks the whole run as
                            // failed.
                            if (File.Exists(Dest))
                            {
                                File.Delete(Dest);
                                Ok = true;
                            }
                            else
                            {
                                Error = true;
                            }
                        }
                        catch (Exception)
                        {
                            Ok = false;
                            Error = true;
                        }
                        if (!Ok)
                        {
                            string Message = "ERROR: Unable to create file: \"" + Dest + "\" Please choose another directory for this file!";
                            Console.WriteLine(Message);
                            LogFileHandler.Errors.Add(Message);
                        }
                    }
                    // All destinations are probed and reported before this check, so every path
                    // that cannot be written appears in the log, not just the first.
                    if (Error)
                    {
                        Console.WriteLine("Text extraction hasn't been completed! Some errors occured!");
                        LogFileHandler.WriteToLog();
                        return;
                    }

                    List<string> FilesProcessed = new List<string>();

                    PDFMosaic.PDFDocument Document;

                    FilesProcessed.Clear();
                    // The writer stays open across all PDFs, so pages are appended in input order
                    // with one WriteLine per page. A PDF that fails partway leaves the pages
                    // already written in the file.
                    StreamWriter TextFileWriter = new StreamWriter(DestList[0]);
                    for (int i = 0; i < FilesList.Count; i++)
                    {
                        try
                        {
                            Document = new PDFMosaic.PDFDocument(FilesList[i], PasswordsList[i]);
                            for (int j = 0; j < Document.Pages.Count; j++)
                            {
                                TextFileWriter.WriteLine(Document.Pages[j].GetText());
                            }
                            Console.WriteLine("Text from \"" + FilesList[i] + "\" has been successfully extracted...");
                            LogFileHandler.Result.Add("Text from \"" + FilesList[i] + "\" has been successfully extracted...");
                        }
                        catch
                        {
                            Console.WriteLine("ERROR: Cannot process the file: \"" + FilesList[i] + "\". File may be corrupted or the password is wrong!");
                            LogFileHandler.Errors.Add("ERROR: Cannot process the file: \"" + FilesList[i] + "\". File may be corrupted or the password is wrong!");
                        }
                    }
                    // Close flushes the buffered text. It is reached after every file because each
                    // PDF's exceptions are caught inside the loop.
                    TextFileWriter.Close();
                    FilesProcessed.Add(DestList[0]);
                }
                else                                            // LIST OF TEXT FILES FROM LIST OF FILES
                {
                    // The destinations must pair one-to-one with the inputs left after duplicates
                    // are removed, so that the i-th PDF is written to the i-th path.
                    if (DestList.Count != FilesList.Count)
                    {
                        Console.WriteLine("ERROR: The number of input files doesn't match with the number of output files");
                        LogFileHandler.Errors.Add("ERROR: The number of input files doesn't match with the number of output files");
                        Console.WriteLine("Text extraction hasn't been completed! Some errors occured!");
                        LogFileHandler.WriteToLog();
                        return;
                    }
                    bool Error = false;
                    // This is the same create, write and delete probe as in the single-file case,
                    // applied to every destination path.
                    foreach (string Dest in DestList)
                    {
                        bool Ok = false;
                        try
                        {
                            using (FileStream FileStreamWrite = new FileStream(Dest, FileMode.Create, FileAccess.Write))
                            {
                                FileStreamWrite.WriteByte(0xFF);
                            }
                            if (File.Exists(Dest))
                            {
                                File.Delete(Dest);
                                Ok = true;
                            }
                            else
                            {
                                Error = true;
                            }
                        }
                        catch (Exception)
                        {
                            Ok = false;
                            Error = true;
                        }
                        if (!Ok)
                        {
                            string Message = "ERROR: Unable to create file: \"" + Dest + "\". Please choose another directory for this file!";
                            Console.WriteLine(Message);
                            LogFileHandler.Errors.Add(Message);
                        }
                    }
                    if (Error)
                    {
                        Console.WriteLine("Text extraction hasn't been completed! Some errors occured!");
                        LogFileHandler.WriteToLog();
                        return;
                    }

                    PDFMosaic.PDFDocument Document;
                    List<string> FilesProcessed = new List<string>();
                    FilesProcessed.Clear();
                    // The output path is taken by position, so the order of FilesList after
                    // duplicate removal decides which PDF lands in which file. Example: inputs
                    // a.pdf, b.pdf, a.pdf become a.pdf, b.pdf, so two destinations x.txt and y.txt
                    // receive a and b in that order.
                    for (int i = 0; i < FilesList.Count; i++)
                    {
                        try
                        {
                            Document = new PDFMosaic.PDFDocument(FilesList[i], PasswordsList[i]);
                            Document.SaveAsText(DestList[i]);
                            FilesProcessed.Add(DestList[i]);
                            Console.WriteLine("Text from \"" + FilesList[i] + "\" has been successfully extracted...");
                            LogFileHandler.Result.Add("Text from \"" + FilesList[i] + "\" has been successfully extracted...");
                        }
                        catch
                        {
                            Console.WriteLine("ERROR: Cannot process the file: \"" + FilesList[i] + "\". File may be corrupted or the password is wrong!");
                            LogFileHandler.Errors.Add("ERROR: Cannot process the file: \"" + FilesList[i] + "\". File may be corrupted or the password is wrong!");
                        }
                    }
                }
            }

            // Printed whenever the chosen mode finishes its loop, even if some PDFs failed. Those
            // failures are already in the log.
            Console.WriteLine("Text extraction has been completed!");
            LogFileHandler.WriteToLog();
        }

        // Method that convers PDF files from source list text file to certain destination folder with the same name:
        public static void CommandLineListConverter(string SourceListFile, string DestinationFolderName, bool AllToOne)
        {
            // Paths read from the list file are collected here. No passwords are kept, so each PDF
            // is opened with the one-argument constructor.
            List<string> FilesList = new List<string>();

            // Reading the list file and saving all the PDFs to the list:
            if (File.Exists(SourceListFile))
            {
                // Each line is used as the path. A blank line fails both existence checks and is
                // logged as not found. If the list file is missing, nothing is read and FilesList
                // stays empty; the parser checks that the file exists before calling.
                using (StreamReader Reader = new StreamReader(SourceListFile))
                {
                    string FileNameInput;
                    while ((FileNameInput = Reader.ReadLine()) != null)
                    {
                        if (File.Exists(FileNameInput))                                // Add single file
                        {
                            FilesList.Add(FileNameInput);
                        }
                        else
                        {
                            if (Directory.Exists(FileNameInput))                        // Add all files from directory
                            {
                                try
                                {
                                    FilesList.AddRange(Directory.GetFiles(FileNameInput, "*.pdf", System.IO.SearchOption.TopDirectoryOnly));
                                }
                                catch
                                {
                                    Console.WriteLine("ERROR: Unable to read files from folder \"" + FileNameInput + "\"");
                                    LogFileHandler.Errors.Add("ERROR: Unable to read files from folder \"" + FileNameInput + "\"");
                                }
                            }
                            else
                            {
                                Console.WriteLine("ERROR: Cannot find file or folder \"" + FileNameInput + "\"");
                                LogFileHandler.Errors.Add("ERROR: Cannot find file or folder \"" + FileNameInput + "\"");
                            }
                        }
                    }
                }
            }

            // Checking directory for write access:
            bool WriteAccess = MainForm.CheckDirectoryAccess(DestinationFolderName);
            // This exit returns without calling WriteToLog. CommandLineParser writes the log
            // afterwards because Errors is then not empty.
            if (!WriteAccess)
            {
                string Message = "ERROR: Cannot write to the directory: \"" + DestinationFolderName + "\" Please choose another directory for converted files!";
                Console.WriteLine(Message);
                LogFileHandler.Errors.Add("ERROR: Cannot write to the directory: " + DestinationFolderName);
                LogFileHandler.Errors.Add("Conversion has been aborted! Files haven't been processed!");
                return;                                     // Stop processing files
            }
            
            // The ref is required because the method clears the list passed in and then points the
            // caller at a new list.
            ConsoleMethods.RemoveDuplicates(ref FilesList);                // Remove duplicate files

            // If the output files are to be separate - convert each file:
            PDFMosaic.PDFDocument Document;
            FileInfo InfoFile;
            List<string> FilesProcessed = new List<string>();
            string FolderFilesTransfer = DestinationFolderName + "\\";

            FilesProcessed.Clear();
            if (!AllToOne)
            {
                // Outputs follow the same naming as directory mode in CommandLineConverter: the
                // PDF's name with .txt, placed in the destination folder.
                foreach (string FileName in FilesList)
                {
                    try
                    {
                        Document = new PDFMosaic.PDFDocument(FileName);
                        InfoFile = new FileInfo(FileName);
                        Document.SaveAsText(FolderFilesTransfer + Path.GetFileNameWithoutExtension(InfoFile.FullName) + ".txt");
                        FilesProcessed.Add(FolderFilesTransfer + Path.GetFileNameWithoutExtension(InfoFile.FullName) + ".txt");
                        Console.WriteLine("Text from \"" + FileName + "\" has been successfully extracted...");
                        LogFileHandler.Result.Add("Text from \"" + FileName + "\" has been successfully extracted...");
                    }
                    catch
                    {
                        Console.WriteLine("ERROR: Cannot process the file: \"" + FileName + "\". File may be corrupted or the password is wrong!");
                        LogFileHandler.Errors.Add("ERROR: Cannot process the file: \"" + FileName + "\". File may be corrupted or the password is wrong!");
                    }
                }
            }
            else
            {
                // The date and time fields are zero-padded and read from one clock reading, so
                // each second gives its own name.
                string DateTimeToString = DateTime.Now.ToString("yyyyMMdd_HHmmss", System.Globalization.CultureInfo.InvariantCulture);
                // One combined file is created for each run, even when FilesList is empty, in
                // which case the file stays empty.
                StreamWriter TextFileWriter = new StreamWriter(FolderFilesTransfer + "Extracted text (" + DateTimeToString + ").txt");
                foreach (string FileName in FilesList)
                {
                    try
                    {
                        Document = new PDFMosaic.PDFDocument(FileName);
                        for (int i = 0; i < Document.Pages.Count; i++)
                        {
                            TextFileWriter.WriteLine(Document.Pages[i].GetText());
                        }
                        Console.WriteLine("Text from \"" + FileName + "\" has been successfully extracted...");
                        LogFileHandler.Result.Add("Text from \"" + FileName + "\" has been successfully extracted...");
                    }
                    catch
                    {
                        Console.WriteLine("ERROR: Cannot process the file: \"" + FileName + "\". File may be corrupted or the password is wrong!");
                        LogFileHandler.Errors.Add("ERROR: Cannot process the file: \"" + FileName + "\". File may be corrupted or the password is wrong!");
                    }
                }
                TextFileWriter.Close();
                FilesProcessed.Add(FolderFilesTransfer + "Extracted text (" + DateTimeToString + ").txt");
            }
            Console.WriteLine("Text extraction has been completed!");
            LogFileHandler.WriteToLog();
        }

        // Method for removing repeating filenames:
        public static void RemoveDuplicates(ref List<string> SourceList)
        {
            // Distinct uses default string equality, which is ordinal and case-sensitive, so paths
            // that differ only in letter case both remain.
            List<string> Target = SourceList.Distinct().ToList();
            // Target is already built when the original is cleared, so Clear does not affect it.
            // Assigning through ref then hands Target back to the caller.
            SourceList.Clear();
            SourceList = Target;
        }

        // Method for removing repeating filenames together with the passwords given for them:
        public static void RemoveDuplicates(List<string> SourceList, List<string> PasswordList)
        {
            // Walking from the end keeps the indices of unvisited entries stable after RemoveAt.
            // Index 0 can never repeat an earlier entry, so the loop stops at 1. Example: files
            // [a, b, a] with passwords [p, empty, q] become [a, b] and [p, empty].
            for (int i = SourceList.Count - 1; i > 0; i--)
            {
                if (SourceList.IndexOf(SourceList[i]) < i)
                {
                    SourceList.RemoveAt(i);
                    // PasswordList must be at least as long as SourceList. Removing at the same
                    // index keeps the two lists aligned.
                    PasswordList.RemoveAt(i);
                }
            }
        }

        // Method for clearing console lines containing unnecessary texts:
        public static void ClearConsoleLine(int NumberOfLine)
        {
            // Writing a full BufferWidth of spaces can carry the cursor onto the next row, so the
            // position is set again afterwards to leave the cursor at column 0 of the blanked row.
            Console.CursorTop = NumberOfLine;
            Console.CursorLeft = 0;
            for (int i = 0; i < Console.BufferWidth; i++)
            {
                Console.Write(" ");
            }
            Console.CursorLeft = 0;
            Console.CursorTop = NumberOfLine;
        }

        // Method that resets console text for specified number of last lines:
        public static void ClearConsole(int NumberOfLines, int InitialCursorTop)
        {
            // Blanks the current row with BufferWidth - 1 spaces, one short of the width, so the
            // write does not wrap the cursor onto the next row.
            Console.CursorLeft = 0;

            for (int i = 0; i < Console.BufferWidth - 1; i++)
            {
                Console.Write(" ");
            }
            Console.CursorLeft = 0;

            // Rows from InitialCursorTop-1 up to InitialCursorTop-(NumberOfLines-1) are blanked,
            // moving upward. A NumberOfLines of 1 or less blanks only the current row.
            // InitialCursorTop must be at least NumberOfLines, because setting CursorTop below 0
            // throws.
            for (int i = 1; i < NumberOfLines; i++)
            {
                ConsoleMethods.ClearConsoleLine(InitialCursorTop - i);
            }
            // Leaves the cursor one row above the last row touched. For example, with
            // NumberOfLines 2 and InitialCursorTop 10, row 9 is blanked and the cursor is left on
            // row 8.
            Console.CursorTop--;
        }
        
        // Command line parser:
        public static void CommandLineParser(string[] args)
        {
            // A leading '/' selects the list-file form ("/convert ... /saveto ..."). Any other
            // first argument selects the positional form with sources, -password: options and
            // "/to".
            if (args[0][0] == '/')
            {
                bool IsAllToOne = false;
                Console.WriteLine();

                // Check for errors
                if (args.Length < 4 && args.Length != 1)
                {
                    // Two or three arguments can never be complete, because the shortest
                    // conversion needs four: /convert, the list file, /saveto and the folder.
                    LogFileHandler.Errors.Add("ERROR: You haven't specified some commands and/or parameters that are necessary.");
                    Console.WriteLine("ERROR: Invalid format of commands written in command line.");
                }
                else
                {
                    // "/?" must be the only argument to show help. A lone argument that is
                    // anything else is reported as an invalid command.
                    if (args.Length == 1 && args[0] == "/?")
                    {
                        GetHelpConsole();
                    }
                    else
                    {
                        if (args.Length == 1 && args[0] != "/?")
                        {
                            LogFileHandler.Errors.Add("ERROR: Invalid command: " + args[0]);
                            Console.WriteLine("ERROR: Invalid command: " + args[0]);
                        }
                    }
                }
                // More than five arguments is rejected, because nothing is accepted after the
                // optional -AllToOne.
                if (args.Length > 5)
                {
                    LogFileHandler.Errors.Add("ERROR: Invalid format of commands written in command line.");
                    Console.WriteLine("ERROR: Invalid format of commands written in command line.");
                }
                // Each part of a four- or five-argument call is checked on its own, so several
                // mistakes are reported together. Example: /convert list.txt /saveto D:\out
                // -AllToOne passes every check, compared ignoring case, and sets IsAllToOne.
                if (args.Length >= 4 && args.Length < 6)
                {
                    if (args[0].ToLower() != "/convert" && args[0].ToLower() != "/?")
                    {
                        LogFileHandler.Errors.Add("ERROR: Invalid command: " + args[0]);
                        Console.WriteLine("ERROR: Invalid command: " + args[0]);
                    }

                    if (!File.Exists(args[1]))
                    {
                        LogFileHandler.Errors.Add("ERROR: The file \"" + args[1] + "\" doesn't exist.");
                        Console.WriteLine("ERROR: The file \"" + args[1] + "\" doesn't exist.");
                    }

                    if (!Directory.Exists(args[3]))
                    {
                        LogFileHandler.Errors.Add("ERROR: The directory \"" + args[3] + "\" doesn't exist.");
                        Console.WriteLine("ERROR: The directory \"" + args[3] + "\" doesn't exist.");
                    }

                    if (args[2].ToLower() != "/saveto")
                    {
                        LogFileHandler.Errors.Add("ERROR: Invalid command: " + args[2]);
                        Console.WriteLine("ERROR: Invalid command: " + args[2]);
                    }
                    if (args.Length == 5)
                    {
                        if (args[4].ToLower() == "-alltoone")
                        {
                            IsAllToOne = true;
                        }
                        else
                        {
                            LogFileHandler.Errors.Add("ERROR: Invalid parameter: " + args[4]);
                            Console.WriteLine("ERROR: Invalid parameter: " + args[4]);
                        }
                    }
                }
                // Any failed check above leaves Errors non-empty, which prints the hint here and
                // also blocks the conversion below.
                if (LogFileHandler.Errors.Count != 0)
                {
                    Console.WriteLine("Please, use \"/?\" command to get help.");
                    LogFileHandler.WriteToLog();
                }

                // Converting if there are NO any errors
                if (LogFileHandler.Errors.Count == 0 && args.Length > 1)
                {
                    Console.WriteLine("Progress: ");
                    CommandLineListConverter(args[1], args[3], IsAllToOne);
                }
            }
            else
            {
                // FilesNumber counts the sources added so far, so a -password: argument updates
                // the password of the source just before it.
                int FilesNumber = 0;
                bool To = false;
                List<string> SourceList = new List<string>();
                List<string> SourcePasswordList = new List<string>();
                List<string> DestList = new List<string>();

                // Checking all written commands and saving necessary parameters:
                for (int i = 0; i < args.Length; i++)
                {
                    bool IsPassword = false;
                    string CommandPart = args[i];

                    // Saving output file path:
                    if (To)
                    {
                        DestList.Add(CommandPart);
                    }

                    if (CommandPart.ToLower() == "/to")
                    {
                        To = true;
                    }

                    // First to add will be the path to converted file or folder with these files:
                    if (i == 0 && !To)
                    {
                        // The first argument is always taken as a source, even if it starts with
                        // -password:, because passwords are only applied from index 1 onward.
                        SourceList.Add(CommandPart);
                        SourcePasswordList.Add("");
                        FilesNumber++;
                    }

                    // All next will be files for conversion and passwords for decoding:
                    if (CommandPart.Length > 10 && CommandPart.Substring(0, 10).ToLower() == "-password:")
                    {
                        // The prefix is matched ignoring case and needs at least one character
                        // after it, so a bare -password: is treated as a source path. Example:
                        // a.pdf -password:secret b.pdf /to out.txt gives sources a.pdf with secret
                        // and b.pdf with an empty password, and destination out.txt.
                        IsPassword = true;
                    }

                    if (i > 0 && !To)
                    {
                        if (IsPassword)
                        {
                            // A second password after the same source replaces the first. The
                            // password is everything after the ten-character prefix.
                            SourcePasswordList[FilesNumber - 1] = CommandPart.Substring(10);
                        }
                        else
                        {
                            SourceList.Add(CommandPart);
                            SourcePasswordList.Add("");
                            FilesNumber++;
                        }
                    }   
                }

                Console.WriteLine("\nProgress: ");
                // Runs even with no sources or no destinations; CommandLineConverter reports those
                // cases itself.
                CommandLineConverter(SourceList, SourcePasswordList, DestList);
            }
            // Reached after either form. In the positional form, this is the only place the help
            // hint is printed.
            if (LogFileHandler.Errors.Count != 0)
            {
                Console.WriteLine("Please, use \"/?\" command to get help.");
                LogFileHandler.WriteToLog();
            }
        }

        // Getting help about command line commands and parameters
        public static void GetHelpConsole()
        {
            // Describes only the /convert form. The advice to quote paths matters because a path
            // containing spaces would otherwise split into several arguments and change the
            // argument count checked in CommandLineParser.
            Console.WriteLine("The correct format of command line commands is:\r\n" +
                "...\\PDF2TextConverter.exe /convert SourceList /saveto DestinationFolder -AllToOne(optional)\r\n" +
                "\r\n" +
                "where\r\n" +
                "SourceList - name of existing file with PDF file names and/or paths to folders containing PDFs.               \r\n" +
                "Example of SourceList: \"D:\\Example folder\\example list file.txt\". \r\n" +
                "\r\n" +
                "Note: \r\n" +
                "In SourceList file each line may contain name of PDF file to convert (e.g. D:\\folder\\file.pdf) or\r\n" +
                "path to folder that contains PDF files for conversion (e.g. D:\\folder1\\folder2).\r\n" +
                "\r\n" +
                "DestinationFolder - path to folder for saving converted files\r\n" +
                "Example of DestinationFolder: \"D:\\Example folder\".\r\n" +
                "\r\n" +
                "Note: You should enclose SourceList and DestinationFolder parameters into double quotes.\r\n" +
                "\r\n" +
                "-AllToOne parameter is optional. With this parameter text from all PDF files will be extracted into one file.");
        }
    }
}
