/*
 * Backs up and restores per-state folders of a mobile install directory as zip archives, between
 * this machine and a named server, and can push a mobile update through a PowerShell script
 * extracted from the assembly's embedded resources. The Copy button starts Copybg, whose DoWork
 * runs these stages in order: zip matching local and server folders at the same time, copy the
 * server zips into the local back-up folder, extract matching zips over the local install, offer
 * to run an external program when more than one folder was restored, then offer the update push.
 * Every stage matches folders and files against the StateAbbr text and logs to both a file and the
 * rich text box. UI changes go through BeginInvoke, and RestoredORICount is the one counter the
 * stages share.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO.Compression;
using System.Threading.Tasks;
using System.Reflection;
using Syroot.Windows.IO;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Linq;

namespace UCR_to_IBR
{
    public partial class ORICopyUtility : Form
    {
        /// <summary>
        /// Status label that every stage writes text and colour to; it only appears once
        /// FormCopyUtility_Load adds it to statusStrip1.
        /// </summary>
        private ToolStripLabel ts = new ToolStripLabel();
        /// <summary>
        /// Number of folders FolderLabel has moved into the install directory during the current
        /// copy run. Copybg_DoWork sets it to 0 first and reads it after the restore stage: 0 or 1
        /// gives no prompt, 2 to 12 offers one program run, 13 or more offers two.
        /// </summary>
        private int RestoredORICount = 0;
        /// <summary>
        /// Serialises appends to the log file in LogEntryWriter, which is needed because the local
        /// and server back-up tasks log at the same time.
        /// </summary>
        private readonly object LogLock = new object();
        /// <summary>
        /// These three paths are passed to the PowerShell script as its first, fourth and fifth
        /// arguments by UpdaterRunProd and UpdaterRunTest.
        /// </summary>
        private string ServerInstallPath = "C:\\Program Files (x86)\\WelriRix\\Aegis Mobile Server";
        private string PoliceInstallPath = "C:\\Program Files (x86)\\WelriRix\\Aegis Mobile";
        private string FireInstallPath = "C:\\Program Files (x86)\\WelriRix\\Aegis Fire Mobile";
        /// <summary>
        /// Download source that RunProgram falls back to, through DownloadExternal, when the
        /// program file is not found. It is used whatever program name was requested.
        /// </summary>
        private string ExternalURL1 = "https://downloads.example/Copy%20Field%20reports.exe";
        /// <summary>
        /// Local folder that receives the local zips and the copied server zips, and that the
        /// restore stage extracts from. Copy and DownloadExternal repeat this folder tree as
        /// literals, so a change here has to be made there too.
        /// </summary>
        private string BackUpsPath = "C:\\BRILEVIO Hold\\Field Reporting\\Back Ups";
        /// <summary>
        /// Local install folder whose state subfolders are zipped and then replaced on restore. It
        /// differs from PoliceInstallPath only in the case of one letter, which Windows paths
        /// ignore.
        /// </summary>
        private string MobileInstallPath = "C:\\Program files (x86)\\WelriRix\\Aegis Mobile";


        /// <summary>
        /// The designer file declares Copybg and Updatebg but does not create them, so they are
        /// built here after InitializeComponent. Only Copybg has a completed handler;
        /// Updatebg_DoWork restores the buttons itself because nothing runs after it finishes.
        /// </summary>
        public ORICopyUtility()
        {
            InitializeComponent();
            this.Copybg = new System.ComponentModel.BackgroundWorker();
            this.Copybg.DoWork += new System.ComponentModel.DoWorkEventHandler(this.Copybg_DoWork);
            this.Copybg.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.Copybg_RunWorkerCompleted);
            this.Copybg.WorkerReportsProgress = true;
            this.Updatebg = new System.ComponentModel.BackgroundWorker();
            this.Updatebg.DoWork += new System.ComponentModel.DoWorkEventHandler(this.Updatebg_DoWork);
        }

        /// <summary>
        /// Appends a start banner to the log file, which sits in the current working directory. A
        /// StreamWriter opened with append set to true creates the file when it is absent, so the
        /// banner is written on both branches.
        /// </summary>
        private void FormCopyUtility_Load(object sender, EventArgs e)
        {
            string LogEntry = "----------- Start of log file " + DateTime.Now.ToString() + "-----------";
            if (File.Exists("NWPSORICopyUtility Log.txt"))
            {
                using (StreamWriter WriteLog = new StreamWriter("NWPSORICopyUtility Log.txt", true))
                {
                    WriteLog.WriteLine(LogEntry);
                    LogTxtWriter(LogEntry);
                }
            }
            else
            {
                using (StreamWriter sw = new StreamWriter("NWPSORICopyUtility Log.txt", true))
                {
                    sw.WriteLine(LogEntry);
                    LogTxtWriter(LogEntry);
                }
            }

            // The label has to be in the strip before any stage sets its text. The two BeginInvoke
            // calls run once this handler has returned.
            statusStrip1.Items.AddRange(new ToolStripItem[] { ts });
            this.BeginInvoke(new Action(() => ts.Text = "Ready"));
            this.BeginInvoke(new Action(() => ts.ForeColor = Color.DarkSlateBlue));
            
        }

        /// <summary>
        /// Logs the start, then runs the whole copy sequence on Copybg so the form stays
        /// responsive. RunWorkerAsync throws if the worker is still busy; BackUpLocalORIs hides
        /// this button early in the run, and the end of Copybg_DoWork shows it again.
        /// </summary>
        private void CopyButton_Click(object sender, EventArgs e)
        {
            this.BeginInvoke(new Action(() => ts.ForeColor = Color.DarkSlateBlue));
            this.BeginInvoke(new Action(() => ts.Text = "Copying ORIs"));
            string LogEntry = DateTime.Now.ToString() + " File Copy Initiated";
            LogEntryWriter(LogEntry);
            LogTxtWriter(LogEntry);
            this.Copybg.RunWorkerAsync();

        }

        /// <summary>
        /// Hides all three action buttons while Updatebg runs UpdaterPush; Updatebg_DoWork makes
        /// them visible again at its end.
        /// </summary>
        private void MobileUpdatePush_Click(object sender, EventArgs e)
        {
            this.BeginInvoke(new Action(() => CopyButton.Visible = false));
            this.BeginInvoke(new Action(() => LocalBackUp.Visible = false));
            this.BeginInvoke(new Action(() => MobileUpdatePush.Visible = false));
            this.Updatebg.RunWorkerAsync();

        }

        /// <summary>
        /// Runs only the local back-up stage. Task.WaitAll blocks the UI thread until
        /// BackUpLocalORIs returns, so every BeginInvoke queued by this handler and by the task
        /// runs afterwards, in the order queued.
        /// </summary>
        private void LocalBackUp_Click(object sender, EventArgs e)
        {
            this.BeginInvoke(new Action(() => CopyButton.Visible = false));
            this.BeginInvoke(new Action(() => LocalBackUp.Visible = false));
            this.BeginInvoke(new Action(() => MobileUpdatePush.Visible = false));


            this.BeginInvoke(new Action(() => ts.ForeColor = Color.DarkSlateBlue));
            this.BeginInvoke(new Action(() => ts.Text = "Backing Up Local ORIs"));
            string LogEntry = DateTime.Now.ToString() + " Local File Copy Initiated";
            LogEntryWriter(LogEntry);
            LogTxtWriter(LogEntry);

            // The machine name becomes the last part of each local zip file name.
            string MachineName = System.Environment.MachineName;
            var task1 = Task.Factory.StartNew(() => this.BackUpLocalORIs(MachineName));
            Task.WaitAll(task1);

            this.BeginInvoke(new Action(() => CopyButton.Visible = true));
            this.BeginInvoke(new Action(() => LocalBackUp.Visible = true));
            this.BeginInvoke(new Action(() => MobileUpdatePush.Visible = true));
        }

        /// <summary>
        /// Lists the immediate subfolders of the mobile install folder on the server through its C$
        /// admin share. It zips each one whose full path contains the StateAbbr text into
        /// ServerBackUpPath on that server. Failures in listing are logged here; failures in
        /// zipping are handled inside Compression.
        /// </summary>
        private void ORISearch(string ServerName, string ServerBackUpPath, string BackUpsPath)
        {
            string SearchPath = @"\\" + ServerName + @"\C$\Program Files (x86)\WelriRix\Aegis Mobile"; //make sure when user inputs host that it is whole thing and not just ip

            try
            {
                var files = Directory.GetDirectories(SearchPath);
                foreach (var folder in files)
                {
                    var text = Path.GetFullPath(folder);
                    // This is a substring test on the whole path, so StateAbbr "NJ" matches a
                    // folder such as NJ0123 and also any path that holds "NJ" anywhere else.
                    if (text.Contains(StateAbbr.Text))
                    {
                        Compression(ServerName, ServerBackUpPath, Path.GetFullPath(folder));
                    }
                } //end foreach
            } //end try
            catch (Exception Ex)
            {
                string Errmsg = DateTime.Now.ToString() + " " + Ex.ToString();
                LogEntryWriter(Errmsg);
                LogTxtWriter(Errmsg);
            } //end catch
        } //end code

        /// <summary>
        /// Local counterpart of ORISearch: scans MobileInstallPath on this machine and zips each
        /// match into BackUpsPath, with the machine name in the zip name.
        /// </summary>
        private void LocalORISearch(string MachineName, string BackUpsPath, string MobileInstallPath)
        {
            string SearchPath = MobileInstallPath;

            try
            {
                var files = Directory.GetDirectories(SearchPath);
                foreach (var folder in files)
                {
                    var text = Path.GetFullPath(folder);
                    if (text.Contains(StateAbbr.Text))
                    {
                        LocalCompression(MachineName, BackUpsPath, Path.GetFullPath(folder));
                    }
                } //end foreach
            } //end try
            catch (Exception Ex)
            {
                string Errmsg = DateTime.Now.ToString() + " " + Ex.ToString();
                LogEntryWriter(Errmsg);
                LogTxtWriter(Errmsg);
            } //end catch
        } //end code

        /// <summary>
        /// Lists the files in the server's back-up share, which is the same path Copybg_DoWork
        /// builds as ServerBackUpPath. For each file name containing StateAbbr it calls Copy, which
        /// copies every file missing locally, so later calls in the loop find those files already
        /// present and skip them.
        /// </summary>
        private void CopySearch(string ServerName, string ServerBackUpPath, string BackUpsPath)
        {
            string SearchPath = @"\\" + ServerName + @"\c$\NWS Hold\Field Reporting\Back up"; //make sure host names are full
            try
            {
                var files = Directory.GetFiles(SearchPath);
                foreach (var fileName in files)
                {
                    var text = Path.GetFileName(fileName);
                    if (text.Contains(StateAbbr.Text))
                    {
                        Copy(ServerName, ServerBackUpPath, BackUpsPath);
                    }
                }
            }
            catch (Exception Ex)
            {
                string Errmsg = DateTime.Now.ToString() + " " + Ex.ToString();
                LogEntryWriter(Errmsg);
                LogTxtWriter(Errmsg);
            }
        } //end code

        /// <summary>
        /// Extracts every file in BackUpsPath whose name contains StateAbbr, which covers both the
        /// server zips copied earlier and the local zips made in the same run. There is no catch
        /// here: a failure in GetFiles reaches task4, and Task.WaitAll turns it into an
        /// AggregateException that ends DoWork and arrives in Copybg_RunWorkerCompleted as e.Error.
        /// </summary>
        private void CompressSearch(string ServerBackUpPath, string BackUpsPath, string MobileInstallPath)
        {
            var files = Directory.GetFiles(BackUpsPath);
            foreach (var fileName in files)
            {
                var text = Path.GetFileName(fileName);
                if (text.Contains(StateAbbr.Text))
                {
                    Decompress(BackUpsPath, MobileInstallPath, text);
                }

            }
        }

        /// <summary>
        /// Splits the folder path on backslashes and, for each piece starting with StateAbbr, zips
        /// the whole folder into ServerBackUpPath. For example, a folder ending in \NJ0123 with
        /// state "NJ" and server SRV gives NJ0123_yyyyMMdd_HHmmss_SRV.zip. The timestamp has only
        /// one-second resolution, and CreateFromDirectory throws when the target zip already
        /// exists.
        /// </summary>
        private void Compression(string ServerName, string ServerBackUpPath, string folder)
        {
            try
            {
                var text = Path.GetFullPath(folder);
                char[] Ssplitstr = { '\\' };
                var text2 = text.Split(Ssplitstr, StringSplitOptions.RemoveEmptyEntries);
                foreach (string filePath in text2)
                {
                    // Every piece of the path is tested, not only the last one, so a parent folder
                    // whose name starts with the abbreviation also produces an archive of this
                    // same folder.
                    if (filePath.StartsWith(this.StateAbbr.Text))
                    {
                        string FileName = filePath + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + "_" + ServerName + ".zip";
                        string ZipPath = ServerBackUpPath + @"\" + FileName;
                        LogEntryWriter(DateTime.Now.ToString() + " attempting to compress " + folder);
                        LogTxtWriter(DateTime.Now.ToString() + " attempting to compress " + folder);
                        System.IO.Compression.ZipFile.CreateFromDirectory(folder, ZipPath);
                        LogEntryWriter(DateTime.Now.ToString() + " compression of " + folder + " finished.");
                        LogTxtWriter(DateTime.Now.ToString() + " compression of " + folder + " finished.");
                    }
                }
            }
            catch (Exception e)
            {
                // A missing destination folder is recognised by the exception text holding
                // "DirectoryNotFound" while the folder is absent. The folder is then created, and
                // the zip is retried only if creation worked. On the retry the folder exists, so a
                // second failure goes to the logging branch and the recursion stops.
                if (e.ToString().Contains("DirectoryNotFound") && !Directory.Exists(ServerBackUpPath))
                {
                    CreateDir(ServerBackUpPath);
                    if (Directory.Exists(ServerBackUpPath))
                    {
                        Compression(ServerName, ServerBackUpPath, folder);
                    }
                }
                else
                {
                    string Errmsg = DateTime.Now.ToString() + " " + e.ToString();
                    LogEntryWriter(Errmsg);
                    LogTxtWriter(Errmsg);
                }
            }
        }

        /// <summary>
        /// Same steps as Compression, but for local folders: zips go to BackUpsPath and carry the
        /// machine name instead of the server name.
        /// </summary>
        private void LocalCompression(string MachineName, string BackUpsPath, string folder)
        {
            try
            {
                var text = Path.GetFullPath(folder);
                char[] Ssplitstr = { '\\' };
                var text2 = text.Split(Ssplitstr, StringSplitOptions.RemoveEmptyEntries);
                foreach (string filePath in text2)
                {
                    if (filePath.StartsWith(this.StateAbbr.Text))
                    {
                        string FileName = filePath + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + "_" + MachineName + ".zip";
                        string ZipPath = BackUpsPath + @"\" + FileName;
                        LogEntryWriter(DateTime.Now.ToString() + " attempting to compress " + folder);
                        LogTxtWriter(DateTime.Now.ToString() + " attempting to compress " + folder);
                        System.IO.Compression.ZipFile.CreateFromDirectory(folder, ZipPath);
                        LogEntryWriter(DateTime.Now.ToString() + " compression of " + folder + " finished.");
                        LogTxtWriter(DateTime.Now.ToString() + " compression of " + folder + " finished.");
                    }
                }
            }
            catch (Exception e)
            {
                // Same single retry after creating the missing back-up folder as in Compression.
                if (e.ToString().Contains("DirectoryNotFound") && !Directory.Exists(BackUpsPath))
                {
                    CreateDir(BackUpsPath);
                    if (Directory.Exists(BackUpsPath))
                    {
                        LocalCompression(MachineName, BackUpsPath, folder);
                    }
                }
                else
                {
                    string Errmsg = DateTime.Now.ToString() + " " + e.ToString();
                    LogEntryWriter(Errmsg);
                    LogTxtWriter(Errmsg);
                }
            }
        }

        /// <summary>
        /// Copies each file in the server back-up share into BackUpsPath unless a file of that name
        /// is already there, so existing local zips are never replaced even though the overwrite
        /// flag is true. It then sets each copied file's attributes to Normal, clearing flags such
        /// as read-only that came with the source.
        /// </summary>
        private void Copy(string ServerName, string ServerBackUpPath, string BackUpsPath)
        {
            try
            {
                foreach (string filePath in Directory.GetFiles(ServerBackUpPath))
                {
                    string fileName = Path.GetFileName(filePath);
                    string destFile = BackUpsPath;
                    string sourceFile = ServerBackUpPath;
                    if (!File.Exists(Path.Combine(destFile, fileName)))
                    {
                        File.Copy(Path.Combine(sourceFile, fileName), Path.Combine(destFile, fileName), true);
                        File.SetAttributes(Path.Combine(destFile, fileName), FileAttributes.Normal);
                        LogEntryWriter(DateTime.Now.ToString() + " " + fileName + " has been copied.");
                        LogTxtWriter(DateTime.Now.ToString() + " " + fileName + " has been copied.");
                    }
                }
            }
            catch (Exception Er)
            {
                // A missing local folder is recognised by the exception message text. The literal
                // path created here matches the BackUpsPath field, and the retry happens only if
                // that folder now exists, so the recursion is bounded in the same way as in
                // Compression.
                if (Er.ToString().Contains("Could not find a part of the path") && !Directory.Exists(BackUpsPath))
                {
                    CreateDir(@"C:\BRILEVIO Hold\Field Reporting\Back Ups");
                    if (Directory.Exists(BackUpsPath))
                    {
                        Copy(ServerName, ServerBackUpPath, BackUpsPath);
                    }
                }
                else
                {
                    string Errmsg = DateTime.Now.ToString() + " " + Er.ToString();
                    LogEntryWriter(Errmsg);
                    LogTxtWriter(Errmsg);
                }
            }

        }

        /// <summary>
        /// Extracts BackUpsPath\FileName into a new folder under MobileInstallPath that is named
        /// after the whole zip file name, ".zip" included. For example
        /// NJ0123_yyyyMMdd_HHmmss_SRV.zip extracts into ...\NJ0123_yyyyMMdd_HHmmss_SRV.zip\.
        /// FolderLabel then renames that folder to NJ0123, and any failure on the way is logged
        /// here.
        /// </summary>
        private void Decompress(string BackUpsPath, string MobileInstallPath, string FileName)
        {

            try
            {
                string ZipNameC = FileName;
                string ZipName = BackUpsPath + "\\" + FileName;
                string ExtractPath = MobileInstallPath + "\\" + FileName;

                LogEntryWriter(DateTime.Now.ToString() + " attempting to decompress " + ZipNameC);
                LogTxtWriter(DateTime.Now.ToString() + " attempting to decompress " + ZipNameC);
                System.IO.Compression.ZipFile.ExtractToDirectory(ZipName, ExtractPath);
                LogEntryWriter(DateTime.Now.ToString() + " decompression of " + ZipNameC + " finished.");
                LogTxtWriter(DateTime.Now.ToString() + " decompression of " + ZipNameC + " finished.");
                FolderLabel(MobileInstallPath, ExtractPath);
            }
            catch (Exception e)
            {

                string Errmsg = DateTime.Now.ToString() + " " + e.ToString();
                LogEntryWriter(Errmsg);
                LogTxtWriter(Errmsg);
            }
        }

        /// <summary>
        /// Works out the real folder name by splitting the extract path on underscores, backslashes
        /// and dots, then moves the extracted folder to the first piece that starts with StateAbbr.
        /// For ...\NJ0123_yyyyMMdd_HHmmss_SRV.zip the pieces are the path folders, NJ0123, the
        /// date, the time, SRV and zip, so the target is MobileInstallPath\NJ0123. A server name
        /// made of dotted numbers is also split into pieces.
        /// </summary>
        private void FolderLabel(string MobileInstallPath, string ExtractPath)
        {
            string folder = ExtractPath;
            char[] splitstr = { '_', '\\', '.' };
            var splitString = folder.Split(splitstr, StringSplitOptions.RemoveEmptyEntries);
            foreach (string SsplitPath in splitString)
            {
                if (SsplitPath.StartsWith(this.StateAbbr.Text))
                {
                    // Directory.Move fails when the destination already exists, so the current
                    // folder is deleted recursively first; that is how a restore replaces a
                    // folder. The counter goes up only after the move succeeds, and the "was
                    // deleted" line is logged after the move.
                    if (Directory.Exists(MobileInstallPath + "\\" + SsplitPath))
                    {
                        try
                        {
                            LogEntryWriter(DateTime.Now.ToString() + " " + MobileInstallPath + "\\" + SsplitPath + @" was already found. It will be deleted to make space for the incoming ORI folder.");
                            Directory.Delete(MobileInstallPath + "\\" + SsplitPath, true);
                            Directory.Move(ExtractPath, MobileInstallPath + "\\" + SsplitPath);
                            RestoredORICount++;
                            LogEntryWriter(DateTime.Now.ToString() + " " + MobileInstallPath + "\\" + SsplitPath + " was deleted.");
                        }
                        catch (Exception e)
                        {
                            string Errmsg = DateTime.Now.ToString() + " " + e.ToString();
                            LogEntryWriter(Errmsg);
                            LogTxtWriter(Errmsg);
                        }
                    }
                    else
                    {
                        // This move has no local catch; an exception goes back to Decompress,
                        // which logs it, and the counter is not increased.
                        Directory.Move(ExtractPath, MobileInstallPath + "\\" + SsplitPath);
                        RestoredORICount++;

                    }
                } //eif
                else { }
            } //eforeach
        } //end code

        /// <summary>
        /// Directory.CreateDirectory creates any missing parent folders and does nothing when the
        /// folder already exists, so callers call this without checking first. Errors are shown in
        /// the status bar and logged, not rethrown, and callers test Directory.Exists afterwards to
        /// decide whether to retry.
        /// </summary>
        private void CreateDir(string folder)
        {
            try
            {
                Directory.CreateDirectory(folder);
                string LogEntry = DateTime.Now.ToString() + " " + folder + " was created.";
                LogEntryWriter(LogEntry);
            }
            catch (Exception e)
            {
                string Errmsg = DateTime.Now.ToString() + " " + e.ToString();
                this.BeginInvoke(new Action(() => ts.ForeColor = Color.OrangeRed));
                this.BeginInvoke(new Action(() => ts.Text = "Error creating" + folder));
                LogEntryWriter(Errmsg);
                LogTxtWriter(Errmsg);
            }
        } //end code

        /// <summary>
        /// Deletes only the files directly inside the folder; subfolders such as Scripts\Lib and
        /// the folder itself remain. The first file that cannot be deleted stops the loop, and the
        /// error is logged and shown in the status bar.
        /// </summary>
        private void DeleteDir(string folder)
        {
            try
            {
                string[] fileNames = System.IO.Directory.GetFiles(folder);
                foreach (string file in fileNames)
                {
                    FileInfo fileInfo = new FileInfo(file);
                    fileInfo.Delete();

                    string LogEntry = DateTime.Now.ToString() + " " + fileInfo + " was deleted";
                    LogEntryWriter(LogEntry);
                }
            }
            catch (Exception e)
            {
                string Errmsg = DateTime.Now.ToString() + " " + e.ToString();
                this.BeginInvoke(new Action(() => ts.ForeColor = Color.OrangeRed));
                this.BeginInvoke(new Action(() => ts.Text = "Error deleting" + folder));

                LogEntryWriter(Errmsg);
                LogTxtWriter(Errmsg);
            }
        } //end code

        /// <summary>
        /// Opens a new runspace, sets the execution policy, and runs the script path as a single
        /// command with five named parameters. The inner catch handles failures while the script
        /// runs; the outer catch handles failures in opening the runspace or setting the policy.
        /// </summary>
        private void RunPowerShell(string script, string mobileServerInstallLocationStr, string prodFleetManagerPushBool, string mobileServerNameStr, string policeInstallStr, string fireInstallStr)
        {
            
            try
            {
                string LogEntry = DateTime.Now.ToString() + " attempting to push Fleet Management update";
                LogEntryWriter(LogEntry);
                LogTxtWriter(LogEntry);

                Runspace runspace = RunspaceFactory.CreateRunspace();
                runspace.Open();

                RunspaceInvoke invoker = new RunspaceInvoke(runspace);
                invoker.Invoke("Set-ExecutionPolicy Unrestricted");

                Pipeline pipeline = runspace.CreatePipeline();

               
                Command myCommand = new Command(script);
               
                // PowerShell binds these arguments to the script's parameters by name, and the
                // push flag is passed as the string "true" or "false", not as a Boolean.
                myCommand.Parameters.Add("mobileServerInstallLocationStr", mobileServerInstallLocationStr);            
                myCommand.Parameters.Add("prodFleetManagerPushBool", prodFleetManagerPushBool);
                myCommand.Parameters.Add("mobileServerNameStr", mobileServerNameStr);
                myCommand.Parameters.Add("policeInstallStr", policeInstallStr);
                myCommand.Parameters.Add("fireInstallStr", fireInstallStr);
                pipeline.Commands.Add(myCommand);

                try
                {
                    
                    pipeline.Invoke();
                    runspace.Close();

                    string log4Entry = DateTime.Now.ToString() + " Fleet Management update has been pushed successfully";
                    LogEntryWriter(log4Entry);
                    LogTxtWriter(log4Entry);
                }
                catch (Exception e)
                {
                    string Logerror = DateTime.Now.ToString() + " " + e.ToString();
                    this.BeginInvoke(new Action(() => ts.ForeColor = Color.OrangeRed));
                    this.BeginInvoke(new Action(() => ts.Text = "FleetManagement update was not successful"));
                    LogEntryWriter(Logerror);
                    LogTxtWriter(Logerror);
                }
            }
            catch (Exception e)
            {
                // When the policy change is refused with a CmdletInvocationException, the policy
                // is set for the CurrentUser scope only. UpdaterPush is then started again, which
                // asks the user again before it runs the script a second time.
                if (e.ToString().Contains("CmdletInvocationException"))
                {
                    using (System.Management.Automation.PowerShell shell = System.Management.Automation.PowerShell.Create())
                    {
                       
                        var requiredPolicy = "Set-ExecutionPolicy Unrestricted -Scope CurrentUser -Force";
                        shell.AddScript(requiredPolicy);
                        shell.Invoke();

                        var task1 = Task.Factory.StartNew(() => this.UpdaterPush());
                        Task.WaitAll(task1);
                    }
                }
                else
                {
                    string Errmsg = DateTime.Now.ToString() + " " + e.ToString();
                    this.BeginInvoke(new Action(() => ts.ForeColor = Color.OrangeRed));
                    this.BeginInvoke(new Action(() => ts.Text = "Error Creating pipeline for Powershell script"));
                    LogEntryWriter(Errmsg);
                    LogTxtWriter(Errmsg);
                }


            }

        }

        /// <summary>
        /// Starts ProgramName with Location as the working directory, waits for it to exit, and
        /// logs success for exit code 0 or the exit code for anything else. The call blocks until
        /// the program closes.
        /// </summary>
        private void RunProgram(string ProgramName, string Location)
        {
            try
            {
                System.Diagnostics.Process process = new System.Diagnostics.Process();
                process.StartInfo.WorkingDirectory = Location;
                process.StartInfo.FileName = ProgramName;
                string LogEntry = DateTime.Now.ToString() + " " + ProgramName + " has been run";
                LogEntryWriter(LogEntry);
                LogTxtWriter(LogEntry);
                this.BeginInvoke(new Action(() => ts.ForeColor = Color.DarkSlateBlue));
                this.BeginInvoke(new Action(() => ts.Text = " Running " + ProgramName));
                process.Start();
                process.WaitForExit();

                if (process.ExitCode == 0)
                {
                    string LogEntry2 = DateTime.Now.ToString() + " " + ProgramName + " was ran successfully.";
                    LogEntryWriter(LogEntry2);
                    LogTxtWriter(LogEntry2);
                }
                else
                {
                    string ExitCode = process.ExitCode.ToString();
                    string LogEntry2 = DateTime.Now.ToString() + " " + ProgramName + " failed to run. Error code: " + ExitCode;
                    LogEntryWriter(LogEntry2);
                    LogTxtWriter(LogEntry2);
                }
            }
            catch (Exception e)
            {
                // A missing executable is recognised by the exception message text. The program is
                // then downloaded from ExternalURL1 and run through DownloadExternal, whatever
                // ProgramName is.
                if (e.ToString().Contains("cannot find the file specified"))
                {
                    string Px = DateTime.Now.ToString() + " Error running " + ProgramName + " File not found at " + Location;
                    this.BeginInvoke(new Action(() => ts.ForeColor = Color.OrangeRed));
                    this.BeginInvoke(new Action(() => ts.Text = "Error running" + ProgramName));
                    LogEntryWriter(Px);
                    LogTxtWriter(Px);
                    DownloadExternal(ProgramName, ExternalURL1);

                }
                else
                {
                    string Errmsg = DateTime.Now.ToString() + " " + e.ToString();
                    this.BeginInvoke(new Action(() => ts.ForeColor = Color.OrangeRed));
                    this.BeginInvoke(new Action(() => ts.Text = "Error running" + ProgramName));
                    LogEntryWriter(Errmsg);
                    LogTxtWriter(Errmsg);
                }
            }
        }

        /// <summary>
        /// Downloads URL into the current user's Downloads folder under ProgramName, waits for that
        /// download, copies the file into the field-report program folder, and runs it from there.
        /// File.Copy is called without overwrite, so an existing copy in that folder makes the
        /// inner catch log an error, and the program is not run.
        /// </summary>
        private void DownloadExternal(string ProgramName, string URL)
        {
            try
            {
                string LogEntry = DateTime.Now.ToString() + " Attempting to Download" + ProgramName + " from " + URL;
                this.BeginInvoke(new Action(() => ts.ForeColor = Color.DarkSlateBlue));
                this.BeginInvoke(new Action(() => ts.Text = "Downloading " + ProgramName));
                LogEntryWriter(LogEntry);
                LogTxtWriter(LogEntry);
                string DownloadsPath = new KnownFolder(KnownFolderType.Downloads).Path;
                var task1 = Task.Factory.StartNew(() => { using (var client = new System.Net.WebClient()) client.DownloadFile(URL, Path.Combine(DownloadsPath, ProgramName)); });
                Task.WaitAll(task1);

                try
                {
                    CreateDir(@"C:\BRILEVIO Hold\Field Reporting\Copy Field Reports to Other Juris");
                    File.Copy(Path.Combine(DownloadsPath, ProgramName), Path.Combine(@"C:\BRILEVIO Hold\Field Reporting\Copy Field Reports to Other Juris", Path.GetFileName(ProgramName)));
                    RunProgram(ProgramName, @"C:\BRILEVIO Hold\Field Reporting\Copy Field Reports to Other Juris");
                }
                catch (Exception e)
                {
                    string Errmsg = DateTime.Now.ToString() + " " + e.ToString();
                    this.BeginInvoke(new Action(() => ts.ForeColor = Color.OrangeRed));
                    this.BeginInvoke(new Action(() => ts.Text = "Error running" + ProgramName));
                    LogEntryWriter(Errmsg);
                    LogTxtWriter(Errmsg);
                }


            }
            catch (Exception e)
            {
                string Errmsg = DateTime.Now.ToString() + " " + e.ToString();
                this.BeginInvoke(new Action(() => ts.ForeColor = Color.OrangeRed));
                this.BeginInvoke(new Action(() => ts.Text = "Error downloading" + ProgramName));
                LogEntryWriter(Errmsg);
                LogTxtWriter(Errmsg);
            }

        }

        /// <summary>
        /// Raised after Copybg_DoWork ends. e.Error is set when DoWork threw, for example the
        /// AggregateException from a Task.WaitAll, and it selects the status text, the colour and
        /// the log line.
        /// </summary>
        private void Copybg_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            this.BeginInvoke(new Action(() => ts.Text = e.Error == null ? "ORIs Copied" : "Error copying ORIs"));
            this.BeginInvoke(new Action(() => ts.ForeColor = e.Error == null ? Color.ForestGreen : Color.OrangeRed));
            string LogEntry = DateTime.Now.ToString() + (e.Error == null ? " File Copy Finished" : " " + e.Error.ToString());
            LogEntryWriter(LogEntry);
            LogTxtWriter(LogEntry);
        }

        private void Copybg_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Reset so the thresholds below count only folders restored in this run.
            RestoredORICount = 0;

            // Same share path that CopySearch builds; server zips are written into it and copied
            // out of it.
            string ServerBackUpPath = @"\\" + ServerA.Text + @"\c$\NWS Hold\Field Reporting\Back up";
            //Get the Machine Name of the computer this application is running on,
            //we do this because we take the .zip and put it in our labled .zip created from the destination server
            var MachineName = System.Environment.MachineName;

            //Take the .zip we have created and save it in the user defined mobile server back up folder
            var task1 = Task.Factory.StartNew(() => this.BackUpLocalORIs(MachineName));
            // Local and server back-ups run at the same time. Task.WaitAll rethrows any exception
            // a task lets through as an AggregateException, which ends DoWork at this point.
            var task2 = Task.Factory.StartNew(() => this.BackUpServerORIs(ServerBackUpPath));
            Task.WaitAll(task1,task2);


            //Take the .zip off the user defined data source and copy to back up folder if it isnt already there
            var task3 = Task.Factory.StartNew(() => this.CopyServerBackUps(ServerBackUpPath));
            // Runs after both back-ups so the server zips made moments ago are among the files
            // copied.
            Task.WaitAll(task3);

            // Restore runs last so the copied server zips are already in BackUpsPath when they are
            // extracted.
            var task4 = Task.Factory.StartNew(() => this.RestoreORIs(MachineName, ServerBackUpPath));

            Task.WaitAll(task4);

            // Chooses the prompt from the restore count. For example, 15 restored folders go
            // through this branch: the program folder is duplicated and, on Yes, the program runs
            // once in each folder. A count of 5 takes the next branch and runs it once; 0 or 1
            // shows no prompt.
            if (RestoredORICount > 12)
            {

                // Files are copied from DestinationPath into SourcePath, the " - Copy" folder, so
                // the variable names read the other way round. Only top-level files are copied,
                // existing ones are overwritten, and a missing DestinationPath makes GetFiles
                // throw out of DoWork.
                string SourcePath = @"C:\BRILEVIO Hold\Field Reporting\Copy Field Reports to Other Juris - Copy";
                string DestinationPath = @"C:\BRILEVIO Hold\Field Reporting\Copy Field Reports to Other Juris";
                DirectoryInfo dir = new DirectoryInfo(DestinationPath);
                FileInfo[] files = dir.GetFiles();

                Directory.CreateDirectory(SourcePath);

                foreach (FileInfo file in files)
                {
                    string tempPath = Path.Combine(SourcePath, file.Name);
                    file.CopyTo(tempPath, true);
                }
                DialogResult result = MessageBox.Show("Multiple ORIs detected, would you like to run the Field Report Copy Utility?", "Field Report Copy Prompt", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    // The two runs happen one after the other, because RunProgram waits for each
                    // process to exit.
                    RunProgram("Copy Field reports.exe", @"C:\BRILEVIO Hold\Field Reporting\Copy Field Reports to Other Juris");
                    RunProgram("Copy Field reports.exe", @"C:\BRILEVIO Hold\Field Reporting\Copy Field Reports to Other Juris - Copy");
                }
                else
                {

                }
            }

            else if (RestoredORICount > 1 && RestoredORICount <= 12)
            {
                DialogResult result = MessageBox.Show("Multiple ORIs detected, would you like to run the Field Report Copy Utility?", "Field Report Copy Prompt", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    RunProgram("Copy Field reports.exe", @"C:\BRILEVIO Hold\Field Reporting\Copy Field Reports to Other Juris");
                }
                else
                {

                }
            }

            // The update prompt is offered at the end of every copy run, whatever the restore
            // count was.
            var task5 = Task.Factory.StartNew(() => this.UpdaterPush());
            Task.WaitAll(task5);


            // Removes the extracted .ps1 files so the next push finds PushFleetManagement.ps1
            // missing and extracts it from the resources again.
            DeleteDir(@"C:\ProgramData\WelriRix\IMS\Scripts\");

            // Only the Copy button is shown here; BackUpLocalORIs hid it at the start of this run.
            this.BeginInvoke(new Action(() => CopyButton.Visible = true));

        
            
        }

        /// <summary>
        /// Runs UpdaterPush on its own, then clears the extracted scripts and shows the three
        /// buttons that MobileUpdatePush_Click hid.
        /// </summary>
        private void Updatebg_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {

            var task1 = Task.Factory.StartNew(() => this.UpdaterPush());
            Task.WaitAll(task1);
            DeleteDir(@"C:\ProgramData\WelriRix\IMS\Scripts\");
            this.BeginInvoke(new Action(() => CopyButton.Visible = true));
            this.BeginInvoke(new Action(() => LocalBackUp.Visible = true));
            this.BeginInvoke(new Action(() => MobileUpdatePush.Visible = true));


        }

        /// <summary>
        /// Hides the Copy button during the back-up, then scans MobileInstallPath for matching
        /// folders and zips them into BackUpsPath.
        /// </summary>
        private void BackUpLocalORIs(string MachineName)
        {

            this.BeginInvoke(new Action(() => CopyButton.Visible = false));

            this.BeginInvoke(new Action(() => ts.ForeColor = Color.DarkSlateBlue));
            this.BeginInvoke(new Action(() => ts.Text = "Searching for ORI on " + MachineName + " to Back up"));
            string LogEntry = DateTime.Now.ToString() + " Searching for ORI on " + MachineName + " to Back up";
            LogEntryWriter(LogEntry);
            LogTxtWriter(LogEntry);

            this.LocalORISearch(MachineName, BackUpsPath, MobileInstallPath);
        }

        /// <summary>
        /// Reads the server name from ServerA each time and passes it on, so the share path and the
        /// zip names use the current text of the box.
        /// </summary>
        private void BackUpServerORIs(string ServerBackUpPath)
        {
            this.BeginInvoke(new Action(() => ts.ForeColor = Color.DarkSlateBlue));
            this.BeginInvoke(new Action(() => ts.Text = "Searching for ORI on " + ServerA.Text + " to Back up"));
            string LogEntry1 = DateTime.Now.ToString() + " Searching for ORI on " + ServerA.Text + " to Back up";
            LogEntryWriter(LogEntry1);
            LogTxtWriter(LogEntry1);
            ORISearch(ServerA.Text, ServerBackUpPath, BackUpsPath);
        }

        /// <summary>
        /// Copies matching server zips into the local BackUpsPath through CopySearch and Copy.
        /// </summary>
        private void CopyServerBackUps(string ServerBackUpPath)
        {
            this.BeginInvoke(new Action(() => ts.ForeColor = Color.DarkSlateBlue));
            this.BeginInvoke(new Action(() => ts.Text = "Searching for ORI on " + ServerA.Text + " to Copy over"));
            string LogEntry2 = DateTime.Now.ToString() + " Searching for ORI on " + ServerA.Text + " to Copy over";
            LogEntryWriter(LogEntry2);
            LogTxtWriter(LogEntry2);
            CopySearch(ServerA.Text, ServerBackUpPath, BackUpsPath);
        }

        /// <summary>
        /// Extracts the matching zips from BackUpsPath over the folders in MobileInstallPath
        /// through CompressSearch, Decompress and FolderLabel.
        /// </summary>
        private void RestoreORIs(string MachineName, string ServerBackUpPath)
        {
            this.BeginInvoke(new Action(() => ts.ForeColor = Color.DarkSlateBlue));
            this.BeginInvoke(new Action(() => ts.Text = "Searching for ORI on " + MachineName + " to decompress and overwrite"));
            string LogEntry3 = DateTime.Now.ToString() + " Searching for ORI on " + MachineName + " to decompress and overwrite";
            LogEntryWriter(LogEntry3);
            LogTxtWriter(LogEntry3);


            CompressSearch(ServerBackUpPath, BackUpsPath, MobileInstallPath);
        }
        /// <summary>
        /// Asks first about a production push and, if the answer is No, about a test push; No to
        /// both does nothing. The green status is set whenever the task returns, because
        /// UpdaterRunProd and RunPowerShell catch and log their own errors.
        /// </summary>
        private void UpdaterPush()
        {
            DialogResult result2 = MessageBox.Show("Would you like to start a production mobile update?", "Mobile Update Push Prompt", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result2 == DialogResult.Yes)
            {
                this.BeginInvoke(new Action(() => ts.ForeColor = Color.DarkSlateBlue));
                this.BeginInvoke(new Action(() => ts.Text = "Running Prod Update"));
                var task1 = Task.Factory.StartNew(() => this.UpdaterRunProd());
                Task.WaitAll(task1);
                this.BeginInvoke(new Action(() => ts.ForeColor = Color.ForestGreen));
                this.BeginInvoke(new Action(() => ts.Text = "Prod Update Finished successfully"));
            }
            else
            {
                DialogResult result = MessageBox.Show("Would you like to start a test mobile update?", "Mobile Update Push Prompt", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    this.BeginInvoke(new Action(() => ts.ForeColor = Color.DarkSlateBlue));
                    this.BeginInvoke(new Action(() => ts.Text = "Running Local Update"));
                    var task2 = Task.Factory.StartNew(() => this.UpdaterRunTest());
                    Task.WaitAll(task2);
                    this.BeginInvoke(new Action(() => ts.ForeColor = Color.ForestGreen));
                    this.BeginInvoke(new Action(() => ts.Text = "Local Update Finished successfully"));
                }

            }
        }

        /// <summary>
        /// Appends one line to the log file under LogLock. If opening or writing fails, for example
        /// because another process holds the file, it tries again at once up to Retries more times
        /// (four attempts in all by default) and then drops the entry without reporting it. The
        /// retry runs in the catch, after the lock has already been released.
        /// </summary>
        private void LogEntryWriter(string LogEntry, int Retries = 3)
        {
            try
            {
                lock (LogLock)
                {
                    using (TextWriter tw = new StreamWriter("NWPSORICopyUtility Log.txt", true))
                    {
                        tw.WriteLine(LogEntry);
                    }
                }
            }
            catch (Exception)
            {
                if (Retries > 0)
                {
                    LogEntryWriter(LogEntry, Retries - 1);
                }

            }
        }
        /// <summary>
        /// Prefixes a new line and a space, and appends through BeginInvoke, so callers on worker
        /// threads never touch the rich text box directly.
        /// </summary>
        private void LogTxtWriter(string LogEntry)
        {
            string NewLog = System.Environment.NewLine + " " + LogEntry;
            this.BeginInvoke(new Action(() => richTextBox1.AppendText(NewLog)));
        }


        /// <summary>
        /// Creates Scripts and Scripts\Lib, then writes every manifest resource of the assembly to
        /// disk under its full resource name. Names containing "Lib" go into Lib and are renamed by
        /// LibLabel; all others go into Scripts and are renamed by ScriptLabel. Any failure stops
        /// the loop and shows a single generic message box.
        /// </summary>
        private void EmbeddedResourceWork()
        {
            CreateDir(@"C:\ProgramData\WelriRix\IMS\Scripts\");
            CreateDir(@"C:\ProgramData\WelriRix\IMS\Scripts\Lib");

            string strpath = @"C:\ProgramData\WelriRix\IMS\Scripts\";
            string strpathLib = @"C:\ProgramData\WelriRix\IMS\Scripts\Lib";

            #region writeEmbeddedResources

            try
            {
                string[] resources = Assembly.GetExecutingAssembly().GetManifestResourceNames();
                foreach (string res in resources)
                {
                    if (res.Contains("Lib"))
                    {

                        string FullPath = Path.Combine(strpathLib, res);
                        string resPath = res;
                        this.WriteResourceToFile(resPath, FullPath);

                        this.LibLabel(strpathLib, FullPath);

                    }
                    else
                    {

                        string FullPath = Path.Combine(strpath, res);
                        string resPath = res;
                        this.WriteResourceToFile(resPath, FullPath);
                        ScriptLabel(strpath, FullPath);
                    }
                }
            }
            catch
            {
                MessageBox.Show("Error accessing resources!");
            }
            #endregion
        }

        /// <summary>
        /// FileMode.Create replaces a file of the same name. The resource name always comes from
        /// GetManifestResourceNames, so the stream is found.
        /// </summary>
        public void WriteResourceToFile(string resourceName, string fileName)
        {
            using (var resource = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
            {
                using (var file = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite))
                {
                    resource.CopyTo(file);
                    file.Close();
                    string LogDel = DateTime.Now.ToString() + " " + file + " successfully extracted.";
                    LogEntryWriter(LogDel);
                }
            }
        }

        /// <summary>
        /// Renames an extracted script to a plain name: the path is split on underscores,
        /// backslashes and dots, and a piece equal to one of the five names gives the new name. For
        /// example Scripts\Prefix.PushFleetManagement.ps1 splits into pieces that include
        /// PushFleetManagement, so the file becomes Scripts\PushFleetManagement.ps1. Files with no
        /// matching piece keep their resource name.
        /// </summary>
        private void ScriptLabel(string strpath, string FullPath)
        {
            string ss1 = "DeleteFileFolderMasterFunctions";
            string ss2 = "Logging";
            string ss3 = "PushFleetManagement";
            string ss4 = "StartFleetManagement";
            string ss5 = "WindowsServiceCommonFunctions";

            #region X== Package.ps1 ==X
            string strPath = FullPath;
            char[] split = { '_', '\\', '.' };
            var stringSplit = strPath.Split(split, StringSplitOptions.RemoveEmptyEntries);

            string[] array1 = new string[] { ss1, ss2, ss3, ss4, ss5 };

            // Pieces must equal a name exactly; a piece that only contains one of the names does
            // not count.
            if (stringSplit.Intersect(array1).Any())
            {
                try
                {
                    foreach (string sSplitStr in stringSplit)
                    {
                        foreach (string Sarray1 in array1)
                        {
                            if (sSplitStr == Sarray1)
                            {
                                // File.Move throws when the target already exists or the source
                                // has already moved; the catch below logs it.
                                File.Move(FullPath, strpath + "\\" + sSplitStr + ".ps1");

                                string LogPack = DateTime.Now.ToString() + " " + strpath + "\\" + sSplitStr + " was relabeled to " + Sarray1;
                                LogEntryWriter(LogPack);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    string Errmsg = DateTime.Now.ToString() + " " + e.ToString();
                    LogEntryWriter(Errmsg);
                    LogTxtWriter(Errmsg);
                }
            }
            else
            {
            }
            #endregion
        }

        /// <summary>
        /// Renames an extracted library file to its plain DLL name. The path is split only on
        /// backslashes, so the last piece is the whole resource name, and it is tested for
        /// containing each DLL name. None of the six names is contained in another, so at most one
        /// of them matches.
        /// </summary>
        private void LibLabel(string strpathLib, string FullPath)
        {
            string s1 = "Microsoft.IdentityModel.dll";
            string s2 = "Microsoft.IdentityModel.Logging.dll";
            string s3 = "Microsoft.IdentityModel.Tokens.dll";
            string s4 = "Newtonsoft.Json.dll";
            string s5 = "System.IdentityModel.Tokens.Jwt.dll";
            string s6 = "System.Security.Cryptography.X509Certificates.dll";
            #region X== Package.dll ==X

            string strPathLib = FullPath;
            char[] splt = { '\\' };
            var strSplit = strPathLib.Split(splt, StringSplitOptions.RemoveEmptyEntries);

            string[] array2 = new string[] { s1, s2, s3, s4, s5, s6 };


            try
            {

                foreach (string strSplitS in strSplit)
                {
                    foreach (string Sarr2 in array2)
                    {

                        if (strSplitS.Contains(Sarr2))
                        {
                            string ResourceFileName = Path.GetFileName(FullPath);
                            string LibPath = FullPath.Replace(ResourceFileName, Sarr2);
                            // After a successful move the source no longer exists, and File.Delete
                            // on a missing path does nothing.
                            File.Move(FullPath, LibPath);
                            File.Delete(FullPath);
                            string LogPackL = DateTime.Now.ToString() + " " + strpathLib + "\\" + strSplitS + " was relabeled to " + Sarr2;
                            LogEntryWriter(LogPackL);
                        }

                    }
                }
            }
            catch (System.IO.FileNotFoundException) { }
            catch (Exception e)
            {
                // When the DLL is already in Lib from an earlier push, the freshly written copy is
                // deleted and the method runs again. On that second run Move throws
                // FileNotFoundException, which the empty catch above swallows, so the existing DLL
                // stays in place.
                if (e.ToString().Contains("Cannot create a file when that file already exists."))
                {

                    File.Delete(FullPath);
                    this.LibLabel(strpathLib, FullPath);
                }
                else
                {
                    string Errmsg = DateTime.Now.ToString() + " " + e.ToString();
                    LogEntryWriter(Errmsg);
                    LogTxtWriter(Errmsg);
                }
            }
            #endregion
        }

        /// <summary>
        /// Runs the push script with the flag "true". If the Scripts folder or the script file is
        /// missing, it extracts the resources first and calls itself once more, but only when the
        /// script now exists, so the recursion stops when extraction does not produce it.
        /// </summary>
        private void UpdaterRunProd()
        {
            if (Directory.Exists(@"C:\ProgramData\WelriRix\IMS\Scripts\"))
            {//if PowerShell directory exists
                if (File.Exists(@"C:\ProgramData\WelriRix\IMS\Scripts\PushFleetManagement.ps1"))
                {
                    try
                    {

                        // The server name argument is always localhost, so the script is given
                        // this machine as the mobile server.
                        string mobileServerNameStr = "localhost";

                        string log = DateTime.Now.ToString() + " to be passed to PowerShell script 1: " + ServerInstallPath;
                        LogEntryWriter(log);
                        string log1 = DateTime.Now.ToString() + " to be passed to PowerShell script 2: true";
                        LogEntryWriter(log1);
                        string log2 = DateTime.Now.ToString() + " to be passed to PowerShell script 3: " + mobileServerNameStr;
                        LogEntryWriter(log2);
                        string log3 = DateTime.Now.ToString() + " to be passed to PowerShell script 4: " + PoliceInstallPath;
                        LogEntryWriter(log3);
                        string log4 = DateTime.Now.ToString() + " to be passed to PowerShell script 5: " + FireInstallPath;
                        LogEntryWriter(log4);

                        RunPowerShell(@"C:\ProgramData\WelriRix\IMS\Scripts\PushFleetManagement.ps1", ServerInstallPath, "true", mobileServerNameStr, PoliceInstallPath, FireInstallPath);

                    }
                    catch (Exception e)
                    {
                        var Errmsg = DateTime.Now.ToString() + " " + e.ToString();
                        LogEntryWriter(Errmsg);
                        LogTxtWriter(Errmsg);
                    }

                }

                else
                { //if powershell file missing
                    EmbeddedResourceWork();
                    if (File.Exists(@"C:\ProgramData\WelriRix\IMS\Scripts\PushFleetManagement.ps1"))
                    {
                        this.UpdaterRunProd();
                    }
                }



            }

            else
            { //if powershell files missing
                EmbeddedResourceWork();
                if (File.Exists(@"C:\ProgramData\WelriRix\IMS\Scripts\PushFleetManagement.ps1"))
                {
                    this.UpdaterRunProd();
                }
            }
        }

        /// <summary>
        /// Same steps as UpdaterRunProd, except that the push flag passed to the script is "false".
        /// </summary>
        private void UpdaterRunTest()
        {

            if (Directory.Exists(@"C:\ProgramData\WelriRix\IMS\Scripts\"))
            {//if PowerShell directory exists
                if (File.Exists(@"C:\ProgramData\WelriRix\IMS\Scripts\PushFleetManagement.ps1"))
                {
                    try
                    {

                        string mobileServerNameStr = "localhost";

                        string log = DateTime.Now.ToString() + " to be passed to PowerShell script 1: " + ServerInstallPath;
                        LogEntryWriter(log);
                        string log1 = DateTime.Now.ToString() + " to be passed to PowerShell script 2: false";
                        LogEntryWriter(log1);
                        string log2 = DateTime.Now.ToString() + " to be passed to PowerShell script 3: " + mobileServerNameStr;
                        LogEntryWriter(log2);
                        string log3 = DateTime.Now.ToString() + " to be passed to PowerShell script 4: " + PoliceInstallPath;
                        LogEntryWriter(log3);
                        string log4 = DateTime.Now.ToString() + " to be passed to PowerShell script 5: " + FireInstallPath;
                        LogEntryWriter(log4);

                        RunPowerShell(@"C:\ProgramData\WelriRix\IMS\Scripts\PushFleetManagement.ps1", ServerInstallPath, "false", mobileServerNameStr, PoliceInstallPath, FireInstallPath);

                    }
                    catch (Exception e)
                    {
                        var Errmsg = DateTime.Now.ToString() + " " + e.ToString();
                        LogEntryWriter(Errmsg);
                        LogTxtWriter(Errmsg);
                    }

                }

                else
                { //if powershell file missing
                    EmbeddedResourceWork();
                    if (File.Exists(@"C:\ProgramData\WelriRix\IMS\Scripts\PushFleetManagement.ps1"))
                    {
                        this.UpdaterRunTest();
                    }
                }



            }

            else
            { //if powershell files missing
                EmbeddedResourceWork();
                if (File.Exists(@"C:\ProgramData\WelriRix\IMS\Scripts\PushFleetManagement.ps1"))
                {
                    this.UpdaterRunTest();
                }
            }
        }

        /// <summary>
        /// Any edit to the state box enables Local Back Up. Copy is enabled only if ServerA already
        /// has text at that moment, so the server name has to be typed first, and clearing either
        /// box does not disable the buttons again.
        /// </summary>
        private void StateAbbr_TextChanged(object sender, EventArgs e)
        {
            this.BeginInvoke(new Action(() => LocalBackUp.Enabled = true)); 
            if (this.ServerA.Text.Length > 0)
            {
                this.BeginInvoke(new Action(() => CopyButton.Enabled = true));
            }

        }
    }
}
