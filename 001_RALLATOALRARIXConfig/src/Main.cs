/*
 * A setup window that checks, step by step, what the export, credential, mapping and
 * scheduled-task integration still needs, and lets the user fix each step. A shared Detector
 * instance, created on load, holds the detected state. The refresh handler re-runs detection and
 * repaints every status mark and enables or disables buttons and menu items from that state.
 * Almost every action (credentials, configuration, mapping, task setup, file selection) ends by
 * calling that refresh, so the screen always reflects the detector's latest result. A drive search
 * fills a hidden results pane with candidate settings files, and choosing one points the detector
 * at it.
 */
using Amazon.SimpleNotificationService;
using Microsoft.Win32.TaskScheduler;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using RALLATO.ALRARIX.Detect;

namespace RALLATO.ALRARIX.Config
{
    public partial class Main : Form
    {
        /// <summary>
        /// Compared against the task's LastTaskResult after a manual run, to tell a started run
        /// apart from one refused because a run was already in progress.
        /// </summary>
        const int SCHED_S_TASK_RUNNING = 0x00041301;
        const int SCHED_E_ALREADY_RUNNING = unchecked((int)0x8004131F);

        /// <summary>
        /// Holds the mapping save started in bDoMapping_Click without awaiting it. The refresh
        /// waits on it before reading HasMapping, so the mapping mark shows the state after the
        /// save finishes.
        /// </summary>
        System.Threading.Tasks.Task dynamoSave;
        /// <summary>
        /// The single detection state object that every handler reads from and writes to. It is
        /// assigned in Main_Load, and that handler exits the process if it cannot be created.
        /// </summary>
        Detector TRAXed;
        /// <summary>
        /// Running count of found files that failed to load as settings files. It only grows and is
        /// shown in the status strip.
        /// </summary>
        int invalidCount;
        public Main()
        {
            InitializeComponent();
        }

        private void Main_Load(object sender, EventArgs e)
        {
            // If the detector constructor throws SecurityException, the app exits with code 9
            // after telling the user to run as administrator. Every later handler relies on TRAXed
            // being set.
            try
            {
                TRAXed = new Detector();
            }
            catch (SecurityException)
            {
                MessageBox.Show("The application can not access the registry, please make sure it is running as administrator.", "Access Problem", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Environment.Exit(9);
            }

            bRefresh_Click(sender, e);

            // Cuts the form off at the left edge of the results group, hiding it. Ds_FileFound
            // uses Width == gSearchResults.Left as its sign that the pane has not been shown yet.
            Width = gSearchResults.Left;
        }

        /// <summary>
        /// A status mark is green with one glyph when IsGood and red with the other when not. The
        /// same two glyphs are used as the designer defaults.
        /// </summary>
        private void SetState(Label ItemToSet, bool IsGood)
        {
            if (IsGood)
            {
                ItemToSet.ForeColor = Color.Green;
                ItemToSet.Text = "þ";
            }
            else
            {
                ItemToSet.ForeColor = Color.Red;
                ItemToSet.Text = "ý";
            }
        }

        private void SetState(ToolStripMenuItem ItemToSet, bool IsEnabled)
        {
            ItemToSet.Enabled = IsEnabled;
        }

        private void SetState(Button ItemToSet, bool IsEnabled)
        {
            ItemToSet.Enabled = IsEnabled;
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bRefresh_Click(sender, e);
        }

        private async void bRefresh_Click(object sender, EventArgs e)
        {
            // Any failure during detection or repainting shows the message and ends the process
            // with exit code 9.
            try
            {
                await TRAXed.RunDetection();
                // Fix/Change Row
                SetState(fixChangeConfigurationToolStripMenuItem, TRAXed.HasTheEdge);
                // The configuration fix action is only available once the Edge install itself was
                // detected.
                SetState(bRunConfig, TRAXed.HasTheEdge);
                SetState(sEdgeDetect, TRAXed.HasTheEdge);
                SetState(sExportConfig, TRAXed.HasExportConfig);
                SetState(sExportDirSelected, TRAXed.HasExportDir);

                // API / Creds Row
                SetState(sAPIcreds, TRAXed.HasAPIcreds);
                SetState(sAPIcredsChecked, TRAXed.HasAPIcredsChecked);

                // Finish Dynamo Save if in progress....
                if (dynamoSave != null)
                {
                    dynamoSave.Wait();
                }

                SetState(sMapping, TRAXed.HasMapping);
                // Mapping can only be set up after the API credentials have been confirmed, not
                // merely provided.
                SetState(storeEmployeeMappingToolStripMenuItem, TRAXed.HasAPIcredsChecked);
                SetState(bDoMapping, TRAXed.HasAPIcredsChecked);

                // Last Stage Button Row
                SetState(setupScheduledTaskToolStripMenuItem, (TRAXed.HasAPIcreds && TRAXed.HasExportDir && TRAXed.HasTheEdge && TRAXed.HasMapping));
                // Task setup needs credentials, export directory, the Edge install and mapping all
                // present. The task mark and the manual run item also need HasTaskUpload, so a
                // task cannot be run by hand before it exists.
                SetState(bTaskUpload, (TRAXed.HasAPIcreds && TRAXed.HasExportDir && TRAXed.HasTheEdge && TRAXed.HasMapping));
                SetState(sTaskUpload, (TRAXed.HasAPIcreds && TRAXed.HasExportDir && TRAXed.HasTheEdge && TRAXed.HasMapping && TRAXed.HasTaskUpload));
                SetState(manuallyExecuteScheduledTaskToolStripMenuItem, (TRAXed.HasAPIcreds && TRAXed.HasExportDir && TRAXed.HasTheEdge && TRAXed.HasMapping && TRAXed.HasTaskUpload));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Environment.Exit(9);
            }
        }

        private void bAPIcreds_Click(object sender, EventArgs e)
        {
            // Detection is re-run only when the credentials dialog returns OK. A cancelled dialog
            // leaves the screen as it was.
            using (APIcred ac = new APIcred())
            {
                if (ac.ShowDialog() == DialogResult.OK)
                {
                    bRefresh_Click(sender, e);
                }
            }
        }

        private void bTaskUpload_Click(object sender, EventArgs e)
        {
            try
            {
                // Make sure the exe exists first...
                string exeDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // The uploader executable must sit in the same directory as this assembly. If it
                // is missing, the FileNotFoundException sends control to the outer handler's
                // installation message.
                string exeFile = Path.Combine(exeDir, "RALLATO.Edge.Uploader.exe");
                if (!File.Exists(exeFile))
                {
                    throw new FileNotFoundException();
                }

                using (TaskCred tc = new TaskCred())
                {
                    // The credential dialog is pre-filled with the detected export directory.
                    tc.ExportFolder.Text = TRAXed.ExportDir;
                    if (tc.ShowDialog() == DialogResult.OK)
                    {
                        // Go ahead and create the task
                        try
                        {
                            //Connect to local computer.  
                            using (TaskService ts = new TaskService())
                            {
                                // Default time to 2am after setup is complete..
                                DateTime defaultStartTime = DateTime.Now.Date.AddHours(2);

                                // Create a new task definition and assign properties  
                                TaskDefinition td = ts.NewTask();
                                td.RegistrationInfo.Author = "TaltaTor, LLC";
                                td.RegistrationInfo.Description = "Exports the information from The Edge into a file which is then uploaded to RALLATO queues for automated processing/importing.";
                                td.RegistrationInfo.Version = new Version(1, 0, 0, 0);

                                // Create a trigger that will be executed daily
                                td.Triggers.Add(new DailyTrigger { DaysInterval = 1, ExecutionTimeLimit = TimeSpan.FromHours(1), StartBoundary = defaultStartTime });

                                // Create an action that will launch RALLATO.Edge.Uploader whenever the trigger fires  
                                td.Actions.Add(new ExecAction(exeFile, null, exeDir));

                                // Set the task to run at the highest available level
                                td.Principal.RunLevel = TaskRunLevel.Highest;

                                // Check for the existence of the Folder, If existing dont create
                                TaskFolder taskFolder = ts.GetFolder("\\RALLATO");
                                // A null result is taken to mean the RALLATO folder doesn't exist
                                // yet.
                                if (taskFolder == null)
                                {
                                    // The folder is created under the root of the task library.
                                    taskFolder = ts.GetFolder(@"\").CreateFolder("RALLATO", null, true);
                                }

                                // Register the task in the folder \RALLATO  
                                taskFolder.RegisterTaskDefinition(@"Auto Upload to RALLATO", td, TaskCreation.CreateOrUpdate,
                                       tc.Username.Text, tc.Password.Text, TaskLogonType.Password, null);
                            }
                            bRefresh_Click(sender, e);
                        }
                        catch (Exception)
                        {
                            // Error creating/updating task, Offer to try again....
                            if (MessageBox.Show("An error occurred setting up the task, check the credentials used and try again.", "Task not setup",
                                        MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning) == DialogResult.Retry)
                            {
                                // Retry re-enters this handler, which checks the executable again
                                // and reopens the credential dialog. Cancel leaves the task
                                // unchanged.
                                bTaskUpload_Click(sender, e);
                            }
                        }
                    }
                }
            }
            catch (FileNotFoundException)
            {
                // File wasn't found - Installation issue...
                MessageBox.Show("There is a problem with the installation, the RALLATO.Edge.Uploader.exe could not be found!", "Installation Problem",
                                MessageBoxButtons.OK);
            }
        }

        private void bRunConfig_Click(object sender, EventArgs e)
        {
            // The export program is started with the -i argument. The timer then polls every 500
            // ms until it exits.
            Process.Start(TRAXed.PathEdgeRallatoExportExe, "-i");
            tDoneWithConfig.Start();
        }

        private void CheckIfConfigClosed(object sender, EventArgs e)
        {
            // Matches running processes by executable name without extension. While any process of
            // that name runs, polling continues; once none remain, the timer stops and detection
            // is refreshed.
            if (Process.GetProcessesByName(Path.GetFileNameWithoutExtension(TRAXed.PathEdgeRallatoExportExe)).Length == 0)
            {
                // Process has closed....
                tDoneWithConfig.Stop();
                bRefresh_Click(sender, e);
            }
        }

        private async void bSendToRALLATO_Click(object sender, EventArgs e)
        {
            using (AmazonSimpleNotificationServiceClient sns = new AmazonSimpleNotificationServiceClient("YOUR_AWS_ACCESS_KEY_ID", "YOUR_AWS_SECRET_ACCESS_KEY", Amazon.RegionEndpoint.USEast1))
            {
                string RALLATOEdgeTroubleShootingTopic = "arn:aws:sns:us-east-1:YOUR_AWS_ACCOUNT_ID:EdgeTroubleshooting";
                Amazon.SimpleNotificationService.Model.PublishResponse Response = null;
                try
                {
                    // The published message body is the detector's ToString text.
                    Response = await sns.PublishAsync(RALLATOEdgeTroubleShootingTopic, TRAXed.ToString());
                }
                catch (Exception)
                {
                    // A request that fails to reach RALLATO is offered a retry like a rejected one.
                }
                // A null Response, left by a caught exception, and any status other than OK both
                // lead to the retry prompt.
                if (Response != null && Response.HttpStatusCode == HttpStatusCode.OK)
                {
                    MessageBox.Show("Successfully sent troubleshooting information to RALLATO", "Information Sent...", MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                }
                else
                {
                    if (MessageBox.Show("There was a problem transmitting the troubleshooting information to RALLATO.", "Problem with Transmission...",
                                        MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning) == DialogResult.Retry)
                    {
                        // Retry calls this handler again, which builds a new client and publishes
                        // again. Each retry waits for its own result.
                        bSendToRALLATO_Click(sender, e);
                    }
                }
            }
        }

        private void bDoMapping_Click(object sender, EventArgs e)
        {
            using (Mapping m = new Mapping())
            {
                // The dialog starts from the mapping currently held by the detector.
                m.SetMapData(TRAXed.DealerInfo.StoreMapping);
                if (m.ShowDialog() == DialogResult.OK)
                {
                    // Save the new map data...
                    TRAXed.DealerInfo.StoreMapping = m.GetStoreMapping();
                    // The save runs in the background. Its task is kept so the following refresh
                    // waits for it before judging HasMapping.
                    dynamoSave = TRAXed.DealerInfo.SaveToDynamo();
                    bRefresh_Click(sender, e);
                }
            }
        }

        private void manualConfig_Click(object sender, EventArgs e)
        {
            // The file dialog opens on the current settings file, or on the configuration
            // directory when no file is known.
            openEdgeSettingsFile.FileName = TRAXed.PathEdgeExportConfigFile;
            if (openEdgeSettingsFile.FileName == "")
            {
                openEdgeSettingsFile.FileName = TRAXed.PathEdgeConfigDir;
            }
            if (openEdgeSettingsFile.ShowDialog() == DialogResult.OK)
            {
                // The path is only stored when the chosen file exists. Detection is refreshed
                // after OK either way.
                if (File.Exists(openEdgeSettingsFile.FileName))
                {
                    TRAXed.PathEdgeExportConfigFile = openEdgeSettingsFile.FileName;
                }
                bRefresh_Click(sender, e);
            }
        }

        private void manuallyExecuteScheduledTaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                using (TaskService ts = new TaskService())
                {
                    // Dots in the name are escaped so the regex matches them literally; this name
                    // has none, so it matches as written.
                    TaskCollection TRAXupload = ts.GetFolder("\\RALLATO").GetTasks(new Regex("Auto Upload to RALLATO".Replace(".", "\\.")));

                    // Exactly one match is required. Zero or several matches reach the catch below
                    // as "task was not found".
                    if (TRAXupload.Count == 1)
                    {
                        // good, there is one...
                        RunningTask task = TRAXupload[0].Run();
                        // Wait to ensure the task gets time to run something...
                        Thread.Sleep(1000);
                        switch (task.LastTaskResult)
                        {
                            case SCHED_S_TASK_RUNNING:
                                // Truncates to the hour, then adds 1 h 5 min. At 14:37 this gives
                                // 3:05 PM.
                                MessageBox.Show("The scheduled task was started, the data should be available on RALLATO around " +
                                                // Since the task only runs at the beginning of the hour, take the current date, add one hour and get just the time then add 5...
                                                (new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, 0, 0).AddHours(1).AddMinutes(5)).ToString("h:mm tt"), 
                                                "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                break;
                            case SCHED_E_ALREADY_RUNNING:
                                MessageBox.Show("The scheduled task was already running, please wait for the current run to complete before starting a new run", 
                                                "Already Running", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                break;
                            default:
                                MessageBox.Show("We attempted to start the scheduled task, however it wasn't possible to determine if it started successfully, check the log file for details",
                                                "Start Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                break;
                        }
                    }
                    else
                    {
                        // oops, the task wasn't found...
                        throw new Exception("The scheduled task was not found");
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to start the task manually:\n" + ex.Message, "Problem Starting Task", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private async void bSearchDrives_Click(object sender, EventArgs e)
        {
            // File, directory and access-denied counters become visible at search start. Found and
            // invalid appear only once their first file is seen.
            lFiles.Visible = true;
            statFiles.Visible = true;
            lDirs.Visible = true;
            statDirs.Visible = true;
            lAccess.Visible = true;
            statAccess.Visible = true;

            // The settings file name pattern is passed to the searcher, which reports progress
            // through StatUpdate and each match through FileFound.
            using (DriveSearcher ds = new DriveSearcher("settings[0-9]{0,}.xml"))
            {
                // The button stays disabled while the search runs, so a second search cannot start
                // on top of it.
                bSearchDrives.Enabled = false;
                ds.StatUpdate += Ds_StatUpdate;
                ds.FileFound += Ds_FileFound;
                pSearchRunning.Visible = true;
                await ds.SearchAllDrives();
                pSearchRunning.Visible = false;
                bSearchDrives.Enabled = true;
            }
        }

        /// <summary>
        /// Each candidate counts as valid only if ReadConfigXML succeeds and its OutputFolder can
        /// be read. Any exception counts it as invalid instead of adding it to the list.
        /// </summary>
        private void Ds_FileFound(FileInfo file)
        {
            // Verify file can be loaded as an edge xml file and that the OutputFolder is valid....
            try
            {
                // Read the file and check the OutputFolder property
                _ = Detector.ReadConfigXML(file.FullName).OutputFolder;

                // If the search results aren't shown yet, resize the window....
                if (Width == gSearchResults.Left)
                {
                    // Clear items before resizing...
                    this.PerformSafely(() => {
                        // On the first valid file, old results are cleared and the current size
                        // becomes the minimum size. The form widens to 690 to show the results
                        // group and becomes resizable, which also stops this branch from running
                        // again.
                        lSearchResults.Items.Clear();
                        MinimumSize = new Size(Width, Height);
                        Width = 690;
                        FormBorderStyle = FormBorderStyle.Sizable;
                    });
                }

                // OutputFolder was found, add it to the list
                this.PerformSafely(() =>
                {
                    // The count shown comes from the list itself, formatted with thousands
                    // separators, so 1234 entries show as "1,234".
                    lSearchResults.Items.Add(file.FullName);
                    // Update found stat...
                    statFound.Text = lSearchResults.Items.Count.ToString("#,##0");
                    // Show found if not already....
                    if (!lFound.Visible)
                    {
                        lFound.Visible = true;
                        statFound.Visible = true;
                    }
                });
            }
            catch (Exception)
            {
                // Skip this file
                invalidCount++;
                this.PerformSafely(() =>
                {
                    // Show invalid if not already....
                    if (!lInvalid.Visible)
                    {
                        lInvalid.Visible = true;
                        statInvalid.Visible = true;
                    }
                    statInvalid.Text = invalidCount.ToString("#,##0");
                });
            }
        }

        private void Ds_StatUpdate(int FileCount, int DirectoryCount, int AccessErrors, int FoundFiles)
        {
            this.PerformSafely(() =>
            {
                // Totals arrive as absolute counts and simply overwrite the labels.
                statFiles.Text = FileCount.ToString("#,##0");
                statDirs.Text = DirectoryCount.ToString("#,##0");
                statAccess.Text = AccessErrors.ToString("#,##0");
            });
        }

        private void AllowFileSelection(object sender, EventArgs e)
        {
            // Select is enabled only for a string entry whose file still exists at the moment it
            // is selected.
            if (lSearchResults.SelectedItem is string && File.Exists(((string)lSearchResults.SelectedItem)))
                {
                bSelectFile.Enabled = true;
            } else
            {
                bSelectFile.Enabled = false;
            }
        }

        private void bSelectFile_Click(object sender, EventArgs e)
        {
            // The chosen path becomes the detector's settings file, and the refresh re-runs
            // detection against it.
            TRAXed.PathEdgeExportConfigFile = (string)lSearchResults.SelectedItem;
            bRefresh_Click(sender, e);
        }
    }
}
