/*
 * A Windows Forms browser for sample programs. At startup it reads two locations from the current
 * user's registry, copies sample data and a library into a per-user temp folder, and builds a
 * two-level tree from the samples folder's subdirectories. Choosing a node, or switching between
 * the C# and VB radio buttons, loads that node's first source file, its description and a matching
 * picture into the editor, the text box and the picture box. Run sample writes the editor text to
 * the temp folder, compiles it against the library with the runtime's command-line compiler, and
 * runs it; if compilation fails it shows the compiler output instead. The last node whose source
 * loaded is stored in user settings, saved on application exit and selected again on the next
 * start.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

using Microsoft.Win32;

namespace PDFExamples
{
    public class Window : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel m_buttonsPanel;
        private System.Windows.Forms.Panel m_viewPanel;
        private System.Windows.Forms.SplitContainer m_splitView;
        private System.Windows.Forms.TreeView m_treeExamples;
        private System.Windows.Forms.RichTextBox m_textDescription;
        private ScintillaNet.Scintilla m_scintilla;
        private System.Windows.Forms.Button m_buttonViewSource;
        private System.Windows.Forms.Button m_buttonRunSample;
        private System.Windows.Forms.RadioButton m_radioCSharp;
        private System.Windows.Forms.RadioButton m_radioVBasic;
        private System.Windows.Forms.MenuStrip m_menuStripMain;
        private System.Windows.Forms.ToolStripMenuItem m_fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_viewHelpToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator m_separator1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_gettingStartedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_technicalSupportToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator m_separator2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_orderingInformationToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator m_separator3ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_aboutToolStripMenuItem;
        private System.Windows.Forms.TabControl m_tabControl;
        private System.Windows.Forms.TabPage m_tabDescription;
        private System.Windows.Forms.TabPage m_tabSource;
        private System.Windows.Forms.PictureBox m_pictureBox;

        /// <summary>
        /// Root of the samples. Each subdirectory becomes a tree node, except "Samples Data" and
        /// "Resources", which are read by initializeResources and update. initPaths replaces it
        /// when the registry holds both values.
        /// </summary>
        private String m_path = "C:\\Users\\Example User\\Documents\\Visual Studio 2010\\Projects\\PDFMosaic\\Examples";
        /// <summary>
        /// Library that is copied into the compile folder and passed to the compiler as a
        /// reference. It is replaced from the registry together with m_path.
        /// </summary>
        private String m_pathLibrary = "C:\\Users\\Example User\\Documents\\Visual Studio 2010\\Projects\\PDFMosaic\\PDFLibrary\\bin\\Release\\PDFMosaic.dll";
        
        /// <summary>
        /// Null until the first AfterSelect. The radio handlers and Open Sample reuse it.
        /// </summary>
        private TreeNode m_currentNode;
        
        public Window()
        {
            // initPaths must run first because initializeResources copies from m_path and
            // m_pathLibrary. InitializeComponent must run before initTree, which uses the tree and
            // the run button.
            initPaths();
            
            initializeResources();           

            InitializeComponent();

            initTree(m_treeExamples);

            // ApplicationExit is a static event, so the settings are written once, when the
            // message loop ends.
            Application.ApplicationExit += new System.EventHandler(Application_ApplicationExit);
        }

        private void m_treeExamples_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // update is given the node directly, so it does not depend on m_currentNode being set
            // first.
            update(e.Node);
            m_currentNode = e.Node;
        }

        /// <summary>
        /// Returns the suffix appended to a node's directory path. For example, with C# checked, a
        /// node Name of "...\Examples\Text\Fonts" becomes "...\Examples\Text\Fonts\CSharp". It
        /// returns "" when neither radio is checked, so the node's own directory is used.
        /// </summary>
        private String getCurrentLanguage()
        {
            if (m_radioCSharp.Checked)
                return Path.DirectorySeparatorChar + "CSharp";
            else if (m_radioVBasic.Checked)
                return Path.DirectorySeparatorChar + "VBasic";
            else
                return "";
        }

        /// <summary>
        /// Refreshes the editor, description, picture and Run button for the node. It does nothing
        /// for null, and does nothing when the node's language folder is missing, so the previous
        /// contents stay on screen.
        /// </summary>
        private void update(TreeNode selectedNode)
        {
            if (selectedNode == null)
                return;

            String language = getCurrentLanguage();

            String extension = "";

            if (m_radioCSharp.Checked)
                extension = "*.cs";
            if (m_radioVBasic.Checked)
                extension = "*.vb";

            // A node's Name is the full directory path it was keyed by in addNodes.
            if (Directory.Exists(selectedNode.Name + language))
            {
                // Only the first file GetFiles returns is shown, even if the folder holds several
                // sources.
                String[] sourceFiles = Directory.GetFiles(selectedNode.Name + language, extension);

                if (sourceFiles.Length != 0)
                {
                    // The key is stored only when a source was found, so selecting a folder
                    // without one keeps the earlier value.
                    Properties.Settings.Default.LastItem = selectedNode.Name;
                    
                    StreamReader sr = new StreamReader(sourceFiles[0]);
                    m_scintilla.Text = sr.ReadToEnd();
                    if (m_radioCSharp.Checked)
                        m_scintilla.ConfigurationManager.Language = "cs";
                    if (m_radioVBasic.Checked)
                        m_scintilla.ConfigurationManager.Language = "vb";
                    sr.Close();

                    // Run stays enabled only while the editor holds a loaded source.
                    m_buttonRunSample.Enabled = true;
                }
                else
                {
                    m_scintilla.Text = "";
                    m_buttonRunSample.Enabled = false;
                }
                
                // Any file with "Description" anywhere in its name is taken as the description.
                String[] descFiles = Directory.GetFiles(selectedNode.Name + language, "*Description*");
                if (descFiles.Length != 0)
                {
                    StreamReader srd = new StreamReader(descFiles[0]);
                    m_textDescription.Text = srd.ReadToEnd();

                    // The description goes into the editor text itself, so it is also written to
                    // temp.source and compiled. The non-empty check keeps a node without source
                    // showing an empty editor.
                    if (m_radioCSharp.Checked && m_scintilla.Text != "")
                    {
                        m_scintilla.Text = "/*\nDescription:\n" + resizeComments(m_textDescription.Text) + "\n*/\n" + m_scintilla.Text;
                    }

                    if (m_radioVBasic.Checked && m_scintilla.Text != "")
                    {
                        // VB has no block comment, so convertVBasicDesc puts an apostrophe before
                        // every wrapped line.
                        m_scintilla.Text = "'Description\n" + convertVBasicDesc(resizeComments(m_textDescription.Text)) + "\n\n" + m_scintilla.Text; 
                    }

                    srd.Close();
                }
                else
                {
                    m_textDescription.Text = "";
                }

                // The old image is held here and disposed only after the new one is assigned, so
                // the picture box never refers to a disposed image.
                Image previous = m_pictureBox.Image;
                if (Directory.Exists(m_path + "\\Resources"))
                {
                    // The picture is matched by the node's display name used as a prefix, in the
                    // root Resources folder rather than the node's directory. For example, node
                    // "Fonts" matches "Fonts.png", and the first match wins.
                    String[] resources = Directory.GetFiles(m_path + "\\Resources", selectedNode.Text + "*");

                    if (resources.Length != 0)
                    {
                        // Backslashes are turned into the platform separator so the path also
                        // resolves on Unix.
                        m_pictureBox.Image = Image.FromFile(resources[0].Replace('\\', Path.DirectorySeparatorChar));
                    }
                    else
                        m_pictureBox.Image = null;
                }
                else
                {
                    m_pictureBox.Image = null;
                }
                // The picture shown before is released, with its file, once the next one is set.
                if (previous != null)
                    previous.Dispose();
            }        
        }

        /// <summary>
        /// Switching languages raises CheckedChanged on both buttons, so update runs twice; the
        /// second run sees the final state.
        /// </summary>
        private void m_radioCSharp_CheckedChanged(object sender, EventArgs e)
        {
            update(m_currentNode);
        }

        private void m_radioVBasic_CheckedChanged(object sender, EventArgs e)
        {
            update(m_currentNode);
        }

        /// <summary>
        /// Builds LocalApplicationData\Temp\PDFExamples, copies the sample data files into it, then
        /// creates temp\temp below it and copies the library there. m_buttonRunSample_Click
        /// compiles in that same innermost folder.
        /// </summary>
        private void initializeResources()
        {
            String samplesDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Temp";
            if (!Directory.Exists(samplesDataPath))
                Directory.CreateDirectory(samplesDataPath);
            
            samplesDataPath += "\\PDFExamples";
            if (!Directory.Exists(samplesDataPath))
                Directory.CreateDirectory(samplesDataPath);           

            if (Directory.Exists(m_path + "\\Samples Data"))
            {
                // Only top-level files are copied, overwriting earlier copies. Substring keeps the
                // separator found at lastIndex.
                String[] sourceFiles = Directory.GetFiles(m_path + "\\Samples Data");
                if (sourceFiles != null)
                {
                    for (int i = 0; i < sourceFiles.Length; i++)
                    {
                        int lastIndex = sourceFiles[i].LastIndexOf(Path.DirectorySeparatorChar);
                        // For example, "...\Samples Data\input.pdf" yields
                        // "...\PDFExamples\input.pdf".
                        String destFile = samplesDataPath + sourceFiles[i].Substring(lastIndex);
                        File.Copy(sourceFiles[i], destFile, true);
                    }
                }
            }
            
            samplesDataPath += "\\temp";
            if (!Directory.Exists(samplesDataPath))
                Directory.CreateDirectory(samplesDataPath);

            samplesDataPath += "\\temp";
            if (!Directory.Exists(samplesDataPath))
                Directory.CreateDirectory(samplesDataPath);

            // The compiled sample runs from this folder, and the runtime looks for referenced
            // assemblies beside the executable.
            if (File.Exists(m_pathLibrary))
                File.Copy(m_pathLibrary, samplesDataPath + "\\PDFMosaic.dll", true);
             
        }

        private void m_buttonRunSample_Click(object sender, EventArgs e)
        {
            String curPath = Directory.GetCurrentDirectory();
            // This must match the folder initializeResources builds; if the folder is missing, the
            // whole setup is run again.
            String compilePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Temp\\PDFExamples\\temp\\temp";

            if (!Directory.Exists(compilePath))
                initializeResources();

            // The compilers are taken from the directory of the runtime this program runs on.
            String CSharpPath = Path.Combine(System.Runtime.InteropServices.RuntimeEnvironment.GetRuntimeDirectory(), "csc.exe");
            String VBasicPath = Path.Combine(System.Runtime.InteropServices.RuntimeEnvironment.GetRuntimeDirectory(), "vbc.exe");
            
            String compiler = "";
            
            if (m_radioCSharp.Checked) compiler = CSharpPath;
            if (m_radioVBasic.Checked) compiler = VBasicPath;

            // temp.source and temp.exe are relative names, resolved in the compile folder from
            // here until the finally block restores the current directory.
            Directory.SetCurrentDirectory(compilePath);

            try
            {
                // FileMode.Create empties any temp.source left by an earlier run.
                FileStream fs = new FileStream("temp.source", FileMode.Create);
                fs.Close();
                StreamWriter writer = new StreamWriter("temp.source");
                writer.Write(m_scintilla.Text);
                writer.Close();

                // Produces, for example, /target:exe /r:"<library path>" /out:temp.exe
                // temp.source. The quotes keep a path with spaces as one argument. The reference
                // is the library at its source location, not the copy.
                String arguments = "/target:exe /r:\"" + m_pathLibrary + "\" /out:temp.exe temp.source";
            
                Process cscProcess = new Process();

                cscProcess.StartInfo.CreateNoWindow = true;
            
                cscProcess.StartInfo.FileName = compiler;
                cscProcess.StartInfo.Arguments = arguments;
                // Shell execute must be off for standard output to be redirected.
                cscProcess.StartInfo.UseShellExecute = false;
                cscProcess.StartInfo.RedirectStandardOutput = true;    
            
                cscProcess.Start();
                // The output is read to its end first, so that a compiler with much to say never
                // waits on a full pipe. The UI thread blocks until the compiler, and then the sample,
                // exit. The current directory is restored only after that.
                String output = cscProcess.StandardOutput.ReadToEnd();
                cscProcess.WaitForExit();
            
                // Exit code 0 means compilation succeeded. The new executable is then run with a
                // hidden window, and the method waits for it.
                if (cscProcess.ExitCode == 0)
                {
                    cscProcess.Close();
                    Process process = new Process();
                    process.StartInfo.Verb = "Open";
                    process.StartInfo.FileName = compilePath + Path.DirectorySeparatorChar + "temp.exe";
                    process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    process.Start();
                    process.WaitForExit();
                    process.Close();
                }
                else
                {                            
                    // The captured text is turned back into bytes with the reader's encoding.
                    // Those bytes are then read in the code page chosen for the language and
                    // converted to Unicode for the message box.
                    int codePage = 866;
                    if (m_radioVBasic.Checked) 
                        codePage = 1251;
                
                    byte[] outBytes = cscProcess.StandardOutput.CurrentEncoding.GetBytes(output);
                    byte[] cmdBytes = System.Text.Encoding.Convert(System.Text.Encoding.GetEncoding(codePage), System.Text.Encoding.Unicode, outBytes);

                    MessageBox.Show(System.Text.Encoding.Unicode.GetString(cmdBytes));
                    cscProcess.Close();
                }
            }
            finally
            {
                Directory.SetCurrentDirectory(curPath);
            }
        }

        /// <summary>
        /// Opens a folder in the system shell. A leaf node opens its language subfolder, a node
        /// with children opens its own directory, and with nothing selected the samples root is
        /// opened.
        /// </summary>
        private void m_buttonViewSource_Click(object sender, EventArgs e)
        {
            Process process = new Process();
            process.StartInfo.Verb = "Open";
            
            if( m_currentNode != null )
            {
                process.StartInfo.FileName = m_currentNode.Name ;
                
                if (m_currentNode.Nodes.Count == 0)
                    process.StartInfo.FileName = process.StartInfo.FileName + getCurrentLanguage();
            }
            else process.StartInfo.FileName = m_path;

            // Mono's shell execute on Linux never reaches the desktop's opener, so it is started by name.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // The path is quoted so that spaces do not split it into several arguments.
                process.StartInfo.Arguments = "\"" + process.StartInfo.FileName + "\"";
                process.StartInfo.FileName = "xdg-open";
            }
             
            process.Start();

            // Close frees only this Process object; the opened program keeps running.
            process.Close();
        }

        private void m_exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void m_viewHelpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // help.chm is looked up in the current directory, which is restored after each run.
            // The item does nothing when the file is absent, and the three handlers below follow
            // the same pattern with other topics.
            String[] helpFiles = Directory.GetFiles("./", "help.chm");
            if (helpFiles.Length != 0)
            {
                Help.ShowHelp(this, "help.chm", "PDFMosaic.html");
            }
        }

        private void orderingInformationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String[] helpFiles = Directory.GetFiles("./", "help.chm");
            if (helpFiles.Length != 0)
            {
                Help.ShowHelp(this, "help.chm", "How_to_purchase_PDF_Mosaic.html");
            }
        }

        private void technicalSupportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String[] helpFiles = Directory.GetFiles("./", "help.chm");
            if (helpFiles.Length != 0)
            {
                Help.ShowHelp(this, "help.chm", "Technical_Support.html");
            }
        }

        private void gettingStartedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String[] helpFiles = Directory.GetFiles("./", "help.chm");
            if (helpFiles.Length != 0)
            {
                Help.ShowHelp(this, "help.chm", "Getting_Started.html");
            }
        }

        private void m_aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Modal, with this window as owner.
            About frm = new About();
            frm.ShowDialog(this);
        }

        /// <summary>
        /// Prefixes every line with an apostrophe and keeps the newlines. For example, "ab\ncd"
        /// becomes "'ab\n'cd", and "ab\n" becomes "'ab\n'". Empty input gives a single apostrophe.
        /// </summary>
        private String convertVBasicDesc(String desc)
        {
            int begin = 0;
            int end = 0;
            String ret = "";
            while (begin >= 0)
            {
                begin = desc.IndexOf('\n', end);
                if (begin >= 0)
                {
                    ret += "'" + desc.Substring(end, begin - end) + "\n";
                }
                else
                {
                    ret += "'" + desc.Substring(end, desc.Length - end);
                }
                // When no newline is left, begin is -1 and end becomes 0, but the loop exits
                // before end is used.
                end = begin + 1;
            }
            return ret;
        }

        /// <summary>
        /// Wraps text at the first space at or after 60 characters from the current line start, and
        /// keeps existing newlines. For example, a 70-character line with a space at index 65 gives
        /// characters 0–64 plus '\n', then the last 4 characters; the space itself is dropped. When
        /// no space follows the 60th character, a 60-character piece is appended with no break
        /// after it.
        /// </summary>
        private String resizeComments(String comment)
        {
            int maxLength = 60;
            String retComment = "";
            int beginIndex = 0;
            int endIndex = 0;
            do
            {
                if (comment.Length - beginIndex > maxLength)
                    endIndex = comment.IndexOf(' ', beginIndex + maxLength);
                else
                    endIndex = comment.Length;

                // A newline before the wrap point ends the line there, and wrapping restarts just
                // after it.
                int srcEndIndex = comment.IndexOf('\n', beginIndex);
                if (srcEndIndex < endIndex && srcEndIndex >= 0)
                {
                    retComment += comment.Substring(beginIndex, srcEndIndex - beginIndex) + '\n';
                    endIndex = beginIndex = srcEndIndex + 1;
                }
                else if (endIndex >= 0)
                {
                    retComment += comment.Substring(beginIndex, endIndex - beginIndex) + '\n';
                    beginIndex = endIndex + 1;
                }
                else if (endIndex < 0 && (comment.Length - beginIndex > maxLength))
                {
                    retComment += comment.Substring(beginIndex, maxLength);
                    beginIndex += maxLength;
                }

            } while (comment.Length - beginIndex > maxLength);

            // The last piece, at most 60 characters, is appended without a trailing newline.
            if (beginIndex < comment.Length)
                retComment += comment.Substring(beginIndex, comment.Length - beginIndex);
                    
            return retComment;
        }

        /// <summary>
        /// Writes the LastItem key stored by update to disk.
        /// </summary>
        private void Application_ApplicationExit(object sender, EventArgs e)
        {
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// components is disposed only on an explicit Dispose, not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls and attaches the event handlers. The C# radio is set to
        /// checked before its handler is attached, so no update runs during construction.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Window));
            this.m_buttonsPanel = new System.Windows.Forms.Panel();
            this.m_buttonViewSource = new System.Windows.Forms.Button();
            this.m_buttonRunSample = new System.Windows.Forms.Button();
            this.m_viewPanel = new System.Windows.Forms.Panel();
            this.m_splitView = new System.Windows.Forms.SplitContainer();
            this.m_treeExamples = new System.Windows.Forms.TreeView();
            this.m_tabControl = new System.Windows.Forms.TabControl();
            this.m_tabDescription = new System.Windows.Forms.TabPage();
            this.m_pictureBox = new System.Windows.Forms.PictureBox();
            this.m_textDescription = new System.Windows.Forms.RichTextBox();
            this.m_tabSource = new System.Windows.Forms.TabPage();
            this.m_radioVBasic = new System.Windows.Forms.RadioButton();
            this.m_scintilla = new ScintillaNet.Scintilla();
            this.m_radioCSharp = new System.Windows.Forms.RadioButton();
            this.m_menuStripMain = new System.Windows.Forms.MenuStrip();
            this.m_fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_viewHelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_separator1ToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.m_gettingStartedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_technicalSupportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_separator2ToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.m_orderingInformationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_separator3ToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.m_aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_buttonsPanel.SuspendLayout();
            this.m_viewPanel.SuspendLayout();
            this.m_splitView.Panel1.SuspendLayout();
            this.m_splitView.Panel2.SuspendLayout();
            this.m_splitView.SuspendLayout();
            this.m_tabControl.SuspendLayout();
            this.m_tabDescription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).BeginInit();
            this.m_tabSource.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_scintilla)).BeginInit();
            this.m_menuStripMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_buttonsPanel
            // 
            this.m_buttonsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonsPanel.BackColor = System.Drawing.SystemColors.Control;
            this.m_buttonsPanel.Controls.Add(this.m_buttonViewSource);
            this.m_buttonsPanel.Controls.Add(this.m_buttonRunSample);
            this.m_buttonsPanel.Location = new System.Drawing.Point(12, 514);
            this.m_buttonsPanel.Name = "m_buttonsPanel";
            this.m_buttonsPanel.Size = new System.Drawing.Size(760, 36);
            this.m_buttonsPanel.TabIndex = 0;
            // 
            // m_buttonViewSource
            // 
            this.m_buttonViewSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonViewSource.Location = new System.Drawing.Point(551, 3);
            this.m_buttonViewSource.Name = "m_buttonViewSource";
            this.m_buttonViewSource.Size = new System.Drawing.Size(100, 30);
            this.m_buttonViewSource.TabIndex = 1;
            this.m_buttonViewSource.Text = "Open Sample";
            this.m_buttonViewSource.UseVisualStyleBackColor = true;
            this.m_buttonViewSource.Click += new System.EventHandler(this.m_buttonViewSource_Click);
            // 
            // m_buttonRunSample
            // 
            this.m_buttonRunSample.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonRunSample.Location = new System.Drawing.Point(657, 3);
            this.m_buttonRunSample.Name = "m_buttonRunSample";
            this.m_buttonRunSample.Size = new System.Drawing.Size(100, 30);
            this.m_buttonRunSample.TabIndex = 0;
            this.m_buttonRunSample.Text = "Run sample";
            this.m_buttonRunSample.UseVisualStyleBackColor = true;
            this.m_buttonRunSample.Click += new System.EventHandler(this.m_buttonRunSample_Click);
            // 
            // m_viewPanel
            // 
            this.m_viewPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_viewPanel.BackColor = System.Drawing.SystemColors.Control;
            this.m_viewPanel.Controls.Add(this.m_splitView);
            this.m_viewPanel.Location = new System.Drawing.Point(12, 27);
            this.m_viewPanel.Name = "m_viewPanel";
            this.m_viewPanel.Size = new System.Drawing.Size(760, 481);
            this.m_viewPanel.TabIndex = 1;
            // 
            // m_splitView
            // 
            this.m_splitView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_splitView.Location = new System.Drawing.Point(0, 0);
            this.m_splitView.Name = "m_splitView";
            this.m_splitView.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.m_splitView.Panel1.Controls.Add(this.m_treeExamples);
            this.m_splitView.Panel2.Controls.Add(this.m_tabControl);
            this.m_splitView.Size = new System.Drawing.Size(760, 481);
            this.m_splitView.SplitterDistance = 251;
            this.m_splitView.TabIndex = 0;
            // 
            // m_treeExamples
            // 
            this.m_treeExamples.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_treeExamples.Location = new System.Drawing.Point(0, 0);
            this.m_treeExamples.Margin = new System.Windows.Forms.Padding(0);
            this.m_treeExamples.Name = "m_treeExamples";
            this.m_treeExamples.Size = new System.Drawing.Size(251, 481);
            this.m_treeExamples.TabIndex = 0;
            this.m_treeExamples.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_treeExamples_AfterSelect);
            // 
            // m_tabControl
            // 
            this.m_tabControl.Controls.Add(this.m_tabDescription);
            this.m_tabControl.Controls.Add(this.m_tabSource);
            this.m_tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tabControl.Location = new System.Drawing.Point(0, 0);
            this.m_tabControl.Name = "m_tabControl";
            this.m_tabControl.SelectedIndex = 0;
            this.m_tabControl.Size = new System.Drawing.Size(505, 481);
            this.m_tabControl.TabIndex = 1;
            // 
            // m_tabDescription
            // 
            this.m_tabDescription.Controls.Add(this.m_pictureBox);
            this.m_tabDescription.Controls.Add(this.m_textDescription);
            this.m_tabDescription.Location = new System.Drawing.Point(4, 22);
            this.m_tabDescription.Name = "m_tabDescription";
            this.m_tabDescription.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabDescription.Size = new System.Drawing.Size(497, 455);
            this.m_tabDescription.TabIndex = 0;
            this.m_tabDescription.Text = "Description";
            this.m_tabDescription.UseVisualStyleBackColor = true;
            // 
            // m_pictureBox
            // 
            this.m_pictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pictureBox.Location = new System.Drawing.Point(3, 99);
            this.m_pictureBox.Name = "m_pictureBox";
            this.m_pictureBox.Size = new System.Drawing.Size(494, 353);
            this.m_pictureBox.TabIndex = 1;
            this.m_pictureBox.TabStop = false;
            // 
            // m_textDescription
            // 
            this.m_textDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textDescription.BackColor = System.Drawing.SystemColors.HighlightText;
            this.m_textDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_textDescription.Location = new System.Drawing.Point(3, 3);
            this.m_textDescription.Margin = new System.Windows.Forms.Padding(0);
            this.m_textDescription.Name = "m_textDescription";
            this.m_textDescription.ReadOnly = true;
            this.m_textDescription.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.m_textDescription.Size = new System.Drawing.Size(491, 93);
            this.m_textDescription.TabIndex = 0;
            this.m_textDescription.Text = "";
            // 
            // m_tabSource
            // 
            this.m_tabSource.Controls.Add(this.m_radioVBasic);
            this.m_tabSource.Controls.Add(this.m_scintilla);
            this.m_tabSource.Controls.Add(this.m_radioCSharp);
            this.m_tabSource.Location = new System.Drawing.Point(4, 22);
            this.m_tabSource.Name = "m_tabSource";
            this.m_tabSource.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabSource.Size = new System.Drawing.Size(497, 455);
            this.m_tabSource.TabIndex = 1;
            this.m_tabSource.Text = "Source";
            this.m_tabSource.UseVisualStyleBackColor = true;
            // 
            // m_radioVBasic
            // 
            this.m_radioVBasic.AutoSize = true;
            this.m_radioVBasic.Location = new System.Drawing.Point(51, 6);
            this.m_radioVBasic.Name = "m_radioVBasic";
            this.m_radioVBasic.Size = new System.Drawing.Size(39, 17);
            this.m_radioVBasic.TabIndex = 2;
            this.m_radioVBasic.TabStop = true;
            this.m_radioVBasic.Text = "VB";
            this.m_radioVBasic.UseVisualStyleBackColor = true;
            this.m_radioVBasic.CheckedChanged += new System.EventHandler(this.m_radioVBasic_CheckedChanged);
            // 
            // m_scintilla
            // 
            this.m_scintilla.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_scintilla.ConfigurationManager.Language = "cs";
            this.m_scintilla.Location = new System.Drawing.Point(3, 26);
            this.m_scintilla.Margin = new System.Windows.Forms.Padding(0);
            this.m_scintilla.Margins.Margin1.Width = 0;
            this.m_scintilla.Name = "m_scintilla";
            this.m_scintilla.Size = new System.Drawing.Size(491, 426);
            this.m_scintilla.TabIndex = 0;
            // 
            // m_radioCSharp
            // 
            this.m_radioCSharp.AutoSize = true;
            this.m_radioCSharp.Checked = true;
            this.m_radioCSharp.Location = new System.Drawing.Point(6, 6);
            this.m_radioCSharp.Name = "m_radioCSharp";
            this.m_radioCSharp.Size = new System.Drawing.Size(39, 17);
            this.m_radioCSharp.TabIndex = 1;
            this.m_radioCSharp.TabStop = true;
            this.m_radioCSharp.Text = "C#";
            this.m_radioCSharp.UseVisualStyleBackColor = true;
            this.m_radioCSharp.CheckedChanged += new System.EventHandler(this.m_radioCSharp_CheckedChanged);
            // 
            // m_menuStripMain
            // 
            this.m_menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_fileToolStripMenuItem,
            this.m_helpToolStripMenuItem});
            this.m_menuStripMain.Location = new System.Drawing.Point(0, 0);
            this.m_menuStripMain.Name = "m_menuStripMain";
            this.m_menuStripMain.Size = new System.Drawing.Size(784, 24);
            this.m_menuStripMain.TabIndex = 2;
            this.m_menuStripMain.Text = "menuStrip1";
            // 
            // m_fileToolStripMenuItem
            // 
            this.m_fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_exitToolStripMenuItem});
            this.m_fileToolStripMenuItem.Name = "m_fileToolStripMenuItem";
            this.m_fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.m_fileToolStripMenuItem.Text = "File";
            // 
            // m_exitToolStripMenuItem
            // 
            this.m_exitToolStripMenuItem.Name = "m_exitToolStripMenuItem";
            this.m_exitToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4)));
            this.m_exitToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.m_exitToolStripMenuItem.Text = "Exit";
            this.m_exitToolStripMenuItem.Click += new System.EventHandler(this.m_exitToolStripMenuItem_Click);
            // 
            // m_helpToolStripMenuItem
            // 
            this.m_helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_viewHelpToolStripMenuItem,
            this.m_separator1ToolStripMenuItem,
            this.m_gettingStartedToolStripMenuItem,
            this.m_technicalSupportToolStripMenuItem,
            this.m_separator2ToolStripMenuItem,
            this.m_orderingInformationToolStripMenuItem,
            this.m_separator3ToolStripMenuItem,
            this.m_aboutToolStripMenuItem});
            this.m_helpToolStripMenuItem.Name = "m_helpToolStripMenuItem";
            this.m_helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.m_helpToolStripMenuItem.Text = "Help";
            // 
            // m_viewHelpToolStripMenuItem
            // 
            this.m_viewHelpToolStripMenuItem.Name = "m_viewHelpToolStripMenuItem";
            this.m_viewHelpToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.m_viewHelpToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.m_viewHelpToolStripMenuItem.Text = "Contents";
            this.m_viewHelpToolStripMenuItem.Click += new System.EventHandler(this.m_viewHelpToolStripMenuItem_Click);
            // 
            // m_separator1ToolStripMenuItem
            // 
            this.m_separator1ToolStripMenuItem.Name = "m_separator1ToolStripMenuItem";
            this.m_separator1ToolStripMenuItem.Size = new System.Drawing.Size(184, 6);
            // 
            // m_gettingStartedToolStripMenuItem
            // 
            this.m_gettingStartedToolStripMenuItem.Name = "m_gettingStartedToolStripMenuItem";
            this.m_gettingStartedToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.m_gettingStartedToolStripMenuItem.Text = "Getting Started";
            this.m_gettingStartedToolStripMenuItem.Click += new System.EventHandler(this.gettingStartedToolStripMenuItem_Click);
            // 
            // m_technicalSupportToolStripMenuItem
            // 
            this.m_technicalSupportToolStripMenuItem.Name = "m_technicalSupportToolStripMenuItem";
            this.m_technicalSupportToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.m_technicalSupportToolStripMenuItem.Text = "Technical Support";
            this.m_technicalSupportToolStripMenuItem.Click += new System.EventHandler(this.technicalSupportToolStripMenuItem_Click);
            // 
            // m_separator2ToolStripMenuItem
            // 
            this.m_separator2ToolStripMenuItem.Name = "m_separator2ToolStripMenuItem";
            this.m_separator2ToolStripMenuItem.Size = new System.Drawing.Size(184, 6);
            // 
            // m_orderingInformationToolStripMenuItem
            // 
            this.m_orderingInformationToolStripMenuItem.Name = "m_orderingInformationToolStripMenuItem";
            this.m_orderingInformationToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.m_orderingInformationToolStripMenuItem.Text = "Ordering Information";
            this.m_orderingInformationToolStripMenuItem.Click += new System.EventHandler(this.orderingInformationToolStripMenuItem_Click);
            // 
            // m_separator3ToolStripMenuItem
            // 
            this.m_separator3ToolStripMenuItem.Name = "m_separator3ToolStripMenuItem";
            this.m_separator3ToolStripMenuItem.Size = new System.Drawing.Size(184, 6);
            // 
            // m_aboutToolStripMenuItem
            // 
            this.m_aboutToolStripMenuItem.Name = "m_aboutToolStripMenuItem";
            this.m_aboutToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.m_aboutToolStripMenuItem.Text = "About";
            this.m_aboutToolStripMenuItem.Click += new System.EventHandler(this.m_aboutToolStripMenuItem_Click);
            // 
            // Window
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.m_viewPanel);
            this.Controls.Add(this.m_buttonsPanel);
            this.Controls.Add(this.m_menuStripMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.m_menuStripMain;
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "Window";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PDFExamples";
            this.m_buttonsPanel.ResumeLayout(false);
            this.m_viewPanel.ResumeLayout(false);
            this.m_splitView.Panel1.ResumeLayout(false);
            this.m_splitView.Panel2.ResumeLayout(false);
            this.m_splitView.ResumeLayout(false);
            this.m_tabControl.ResumeLayout(false);
            this.m_tabDescription.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).EndInit();
            this.m_tabSource.ResumeLayout(false);
            this.m_tabSource.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_scintilla)).EndInit();
            this.m_menuStripMain.ResumeLayout(false);
            this.m_menuStripMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Adds the root's subdirectories as top-level nodes and their subdirectories as children,
        /// moves "General" to the top, and disables Run. It then selects the node saved in
        /// LastItem. Setting SelectedNode raises AfterSelect, which loads that sample through
        /// update.
        /// </summary>
        private void initTree(System.Windows.Forms.TreeView tree)
        {
            if (Directory.Exists(m_path))
            {
                // This lists every subdirectory, including the two that addNodes skips.
                String[] specialDirs = Directory.GetDirectories(m_path);
                addNodes(tree.Nodes, m_path);
                
                int j = 0;
                
                // Top-level nodes were added in the same order as specialDirs but without "Samples
                // Data" and "Resources", so j steps back on those two to stay aligned with
                // tree.Nodes. This relies on both GetDirectories calls returning the same order.
                for (int i = 0; i < specialDirs.Length; i++)
                {
                    // For example, with [A, Resources, B], A fills Nodes[0], j steps back on
                    // Resources, and B fills Nodes[1].
                    if (Path.GetFileName(specialDirs[i]) != "Samples Data" && Path.GetFileName(specialDirs[i]) != "Resources")
                        addNodes(tree.Nodes[j].Nodes, specialDirs[i]);
                    else
                        j--;
                    j++;
                }

                int genIndex;

                // Only the first top-level node whose text is exactly "General" is moved.
                for (genIndex = 0; genIndex < tree.Nodes.Count; genIndex++)
                {
                    if (tree.Nodes[genIndex].Text == "General")
                    {
                        TreeNode genNode = tree.Nodes[genIndex];
                        tree.Nodes.Remove(genNode);
                        tree.Nodes.Insert(0, genNode);
                        break;
                    }
                }

                tree.ExpandAll();
                m_buttonRunSample.Enabled = false;

                // The search covers all levels, by key, which is the full directory path. If the
                // key is empty or the folder is gone, nothing is selected.
                TreeNode[] nodes = tree.Nodes.Find(Properties.Settings.Default.LastItem, true);
                if (nodes.Length != 0)
                {
                    tree.SelectedNode = nodes[0];
                    tree.Select();
                }
            }
        }

        /// <summary>
        /// Adds one level only, keyed by full path and labelled with the folder name, skipping
        /// "Samples Data" and "Resources".
        /// </summary>
        private void addNodes(TreeNodeCollection nodes, String path)
        {
         String[] dirs = Directory.GetDirectories(path);
         
         for (int i = 0; i < dirs.Length; i++ )
         {
          if(Path.GetFileName(dirs[i]) != "Samples Data" && Path.GetFileName(dirs[i]) != "Resources")
            nodes.Add(dirs[i], Path.GetFileName(dirs[i])); 
         }

        }

        /// <summary>
        /// The "application" value has the library file name appended directly, so it must end with
        /// a separator. A missing key, a non-string value or any other exception leaves the
        /// built-in paths unchanged.
        /// </summary>
        private void initPaths()
        {
         try
         {
          RegistryKey registry = Registry.CurrentUser.OpenSubKey("Software\\PDFMosaic");
    
          String lib = (String)registry.GetValue("application") + "PDFMosaic.dll";
          String exmp = (String)registry.GetValue("samples");
          registry.Close();
      
    
          // lib cannot be empty after the concatenation, so the samples value decides whether both
          // paths are replaced.
          if(!String.IsNullOrEmpty(lib) && !String.IsNullOrEmpty(exmp))
          {
           m_path = exmp;
           m_pathLibrary = lib;
          }
         }
         catch
         {} 
        }

    }

}
