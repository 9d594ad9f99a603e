/*
 * Lets a user pick PDF files and a destination folder, then converts them to text through the
 * command-line converter's own entry point. The Convert button calls ConvertFiles. That method
 * first checks that a file can be written to the folder, then pairs each listed file with an empty
 * password. It clears the static LogFileHandler lists, runs the conversion and builds its message
 * from those lists afterwards. Because the lists are shared, they must be reset before every run,
 * or counts from earlier runs would be added in.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PDF2TextConverter
{
    public class MainForm : System.Windows.Forms.Form
    {
        internal System.Windows.Forms.ListBox m_listFiles;
        private System.Windows.Forms.Button m_buttonAddFiles;
        private System.Windows.Forms.Label m_labelDestination;
        internal System.Windows.Forms.TextBox m_textDestination;
        private System.Windows.Forms.Button m_buttonBrowse;
        private System.Windows.Forms.Button m_buttonConvert;

        public MainForm()
        {
            InitializeComponent();
        }

        // True when a file can be created in the folder.
        public static bool CheckDirectoryAccess(string DirectoryName)
        {
            // A folder that doesn't exist fails before any write is tried.
            if (!Directory.Exists(DirectoryName))
                return false;
            try
            {
                // A random name avoids overwriting an existing file; any exception from the create
                // or the delete, such as denied access, turns into false.
                string TestFile = Path.Combine(DirectoryName, Path.GetRandomFileName());
                File.Create(TestFile).Close();
                File.Delete(TestFile);
                return true;
            }
            catch
            {
                return false;
            }
        }

        // Converts the listed PDFs into the destination folder, one .txt each, and says how it went.
        internal string ConvertFiles()
        {
            string DestinationFolder = m_textDestination.Text;
            if (!CheckDirectoryAccess(DestinationFolder))
                return "Cannot write to the directory \"" + DestinationFolder + "\".\nPlease choose another directory for converted files!";

            List<string> FilesList = new List<string>();
            List<string> PasswordsList = new List<string>();
            // Passwords stay parallel to files by index, and an empty one opens files that need
            // none.
            foreach (string FileName in m_listFiles.Items)
            {
                FilesList.Add(FileName);
                PasswordsList.Add("");
            }

            // Each conversion is a session of its own, with its own log.
            LogFileHandler.Errors.Clear();
            LogFileHandler.Result.Clear();
            ConsoleMethods.CommandLineConverter(FilesList, PasswordsList, new List<string> { DestinationFolder });

            // Result holds one entry per converted file, so two converted PDFs give "2 file(s)
            // converted.", followed by one line per logged error.
            string Message = LogFileHandler.Result.Count + " file(s) converted.";
            foreach (string Error in LogFileHandler.Errors)
                Message += "\n" + Error;
            return Message;
        }

        private void m_buttonAddFiles_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "PDF files (*.pdf)|*.pdf";
            dialog.Multiselect = true;
            if (dialog.ShowDialog(this) == DialogResult.OK)
                m_listFiles.Items.AddRange(dialog.FileNames);
        }

        private void m_buttonBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            if (dialog.ShowDialog(this) == DialogResult.OK)
                m_textDestination.Text = dialog.SelectedPath;
        }

        private void m_buttonConvert_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, ConvertFiles(), this.Text);
        }

        private void InitializeComponent()
        {
            this.m_listFiles = new System.Windows.Forms.ListBox();
            this.m_buttonAddFiles = new System.Windows.Forms.Button();
            this.m_labelDestination = new System.Windows.Forms.Label();
            this.m_textDestination = new System.Windows.Forms.TextBox();
            this.m_buttonBrowse = new System.Windows.Forms.Button();
            this.m_buttonConvert = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_listFiles
            // 
            this.m_listFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_listFiles.Location = new System.Drawing.Point(12, 12);
            this.m_listFiles.Name = "m_listFiles";
            this.m_listFiles.Size = new System.Drawing.Size(454, 199);
            this.m_listFiles.TabIndex = 0;
            // 
            // m_buttonAddFiles
            // 
            this.m_buttonAddFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonAddFiles.Location = new System.Drawing.Point(472, 12);
            this.m_buttonAddFiles.Name = "m_buttonAddFiles";
            this.m_buttonAddFiles.Size = new System.Drawing.Size(100, 30);
            this.m_buttonAddFiles.TabIndex = 1;
            this.m_buttonAddFiles.Text = "Add PDFs...";
            this.m_buttonAddFiles.UseVisualStyleBackColor = true;
            this.m_buttonAddFiles.Click += new System.EventHandler(this.m_buttonAddFiles_Click);
            // 
            // m_labelDestination
            // 
            this.m_labelDestination.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_labelDestination.AutoSize = true;
            this.m_labelDestination.Location = new System.Drawing.Point(12, 226);
            this.m_labelDestination.Name = "m_labelDestination";
            this.m_labelDestination.Size = new System.Drawing.Size(93, 13);
            this.m_labelDestination.TabIndex = 2;
            this.m_labelDestination.Text = "Destination folder:";
            // 
            // m_textDestination
            // 
            this.m_textDestination.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textDestination.Location = new System.Drawing.Point(111, 223);
            this.m_textDestination.Name = "m_textDestination";
            this.m_textDestination.Size = new System.Drawing.Size(355, 20);
            this.m_textDestination.TabIndex = 3;
            // 
            // m_buttonBrowse
            // 
            this.m_buttonBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonBrowse.Location = new System.Drawing.Point(472, 218);
            this.m_buttonBrowse.Name = "m_buttonBrowse";
            this.m_buttonBrowse.Size = new System.Drawing.Size(100, 30);
            this.m_buttonBrowse.TabIndex = 4;
            this.m_buttonBrowse.Text = "Browse...";
            this.m_buttonBrowse.UseVisualStyleBackColor = true;
            this.m_buttonBrowse.Click += new System.EventHandler(this.m_buttonBrowse_Click);
            // 
            // m_buttonConvert
            // 
            this.m_buttonConvert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonConvert.Location = new System.Drawing.Point(472, 254);
            this.m_buttonConvert.Name = "m_buttonConvert";
            this.m_buttonConvert.Size = new System.Drawing.Size(100, 30);
            this.m_buttonConvert.TabIndex = 5;
            this.m_buttonConvert.Text = "Convert";
            this.m_buttonConvert.UseVisualStyleBackColor = true;
            this.m_buttonConvert.Click += new System.EventHandler(this.m_buttonConvert_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 296);
            this.Controls.Add(this.m_listFiles);
            this.Controls.Add(this.m_buttonAddFiles);
            this.Controls.Add(this.m_labelDestination);
            this.Controls.Add(this.m_textDestination);
            this.Controls.Add(this.m_buttonBrowse);
            this.Controls.Add(this.m_buttonConvert);
            this.MinimumSize = new System.Drawing.Size(400, 250);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PDF2TextConverter";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
