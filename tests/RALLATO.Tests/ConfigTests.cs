using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Amazon.SQS;
using Amazon.SQS.Model;
using RALLATO.ALRARIX.Config;
using RALLATO.ALRARIX.Detect;
using RALLATO.ALRARIX.Model;
using Xunit;

namespace RALLATO.Tests
{
    /// <summary>
    /// The config program's window, driven under Xvfb as a user drives it.
    /// </summary>
    public class ConfigTests
    {
        public ConfigTests()
        {
            // xUnit creates a new instance of the class for each test, so this reset runs before
            // every test.
            TestEnv.Reset();
        }

        static Main Open()
        {
            // Tests that install The Edge before the window opens can't use Open, since
            // sEdgeDetect never turns red there; they wait on a button instead.
            Main m = new Main();
            m.Show();
            // The designer shows this row green; the first refresh sets it from the detection
            Ui.Until(() => Row(m, "sEdgeDetect") == Color.Red);
            return m;
        }

        static Color Row(Form m, string status)
        {
            // Each status row shows its result by label colour: green when the check holds, red
            // when not.
            return Ui.Find<Label>(m, status).ForeColor;
        }

        static bool Enabled(Form m, string button)
        {
            return Ui.Find<Button>(m, button).Enabled;
        }

        static void Click(Form m, string button)
        {
            Ui.Find<Button>(m, button).PerformClick();
        }

        /// <summary>
        /// Saves the credentials through the API credentials dialog.
        /// </summary>
        static void EnterCredentials(Main m, string key, string secret)
        {
            using (new Dialogs(f =>
            {
                Ui.Find<TextBox>(f, "tAPIkey").Text = key;
                Ui.Find<TextBox>(f, "tAPIsecret").Text = secret;
                Ui.Find<Button>(f, "bSave").PerformClick();
            }))
            {
                // The click opens the credentials dialog while the callback is in force, so the
                // callback fills it in and saves.
                Click(m, "bAPIcreds");
            }
            // Only waits for the credentials to count as saved; whether the dealer confirms them
            // is left to the caller.
            Ui.Until(() => Row(m, "sAPIcreds") == Color.Green);
        }

        [Fact]
        public void StartShowsEachDetectionAndRefreshFollowsChanges()
        {
            Ui.Run(() =>
            {
                using (Main m = Open())
                {
                    foreach (string row in new[] { "sEdgeDetect", "sExportConfig", "sExportDirSelected", "sAPIcreds", "sAPIcredsChecked", "sMapping", "sTaskUpload" })
                    {
                        // With nothing installed every status row is red.
                        Assert.Equal(Color.Red, Row(m, row));
                    }
                    Assert.False(Enabled(m, "bRunConfig") || Enabled(m, "bDoMapping") || Enabled(m, "bTaskUpload"));
                    Assert.True(Enabled(m, "bSearchDrives"));
                    // The results panel begins at the window's right edge, hidden until a search
                    // widens the window, as the search test checks.
                    Assert.Equal(Ui.Find<GroupBox>(m, "gSearchResults").Left, m.Width);

                    // Installed after the window opened, so only the refresh can notice it.
                    TestEnv.InstallEdge(true);
                    Ui.Menu(m, "refreshToolStripMenuItem").PerformClick();
                    // Waiting for the export folder row is enough here, since it turns green only
                    // once the export configuration has been read.
                    Ui.Until(() => Row(m, "sExportDirSelected") == Color.Green);
                    Assert.Equal(Color.Green, Row(m, "sEdgeDetect"));
                    Assert.Equal(Color.Green, Row(m, "sExportConfig"));
                    Assert.True(Enabled(m, "bRunConfig"));
                    // The refresh also answers to F5.
                    Assert.Equal(Keys.F5, Ui.Menu(m, "refreshToolStripMenuItem").ShortcutKeys);
                }
            });
        }

        [Fact]
        public void CredentialsAreSavedAndConfirmedOnlyWhenTheyMatchTheDealer()
        {
            // The dealer record exists before the window opens, so detection can load it once
            // credentials are entered.
            EdgeDealer dealer = TestEnv.NewDealer();
            Ui.Run(() =>
            {
                using (Main m = Open())
                {
                    // A wrong secret is still saved, which turns sAPIcreds green, but the dealer
                    // record does not confirm it.
                    EnterCredentials(m, dealer.APIkey, "wrong secret");
                    // No row turns green here to wait for, so a fixed pause lets detection finish
                    // before the red is checked.
                    Ui.Wait(0.5);
                    Assert.Equal(Color.Red, Row(m, "sAPIcredsChecked"));
                    Assert.False(Enabled(m, "bDoMapping"));

                    // Detector loads the record again because the failed attempt left DealerInfo
                    // null.
                    EnterCredentials(m, dealer.APIkey, dealer.APIsecret);
                    Ui.Until(() => Row(m, "sAPIcredsChecked") == Color.Green);
                    Assert.True(Enabled(m, "bDoMapping"));

                    // Reopening the dialog from the menu must show the stored key and secret, read
                    // back as "key/secret".
                    string shown = null;
                    using (new Dialogs(f =>
                    {
                        shown = Ui.Find<TextBox>(f, "tAPIkey").Text + "/" + Ui.Find<TextBox>(f, "tAPIsecret").Text;
                        f.Close();
                    }))
                    {
                        Ui.Menu(m, "aPICredentialsToolStripMenuItem").PerformClick();
                    }
                    Assert.Equal(dealer.APIkey + "/" + dealer.APIsecret, shown);
                }
            });
        }

        [Fact]
        public void FixChangeConfigurationRunsTheExporterAndRefreshes()
        {
            // With false the export configuration is missing and sExportConfig starts red, so the
            // fix button has something to do.
            TestEnv.InstallEdge(false);
            Ui.Run(() =>
            {
                using (Main m = new Main())
                {
                    m.Show();
                    Ui.Until(() => Enabled(m, "bRunConfig"));
                    Assert.Equal(Color.Red, Row(m, "sExportConfig"));
                    // The button runs the exporter, whose -i writes settings.xml and creates the
                    // Export folder beside it, so after the refresh both rows turn green.
                    Click(m, "bRunConfig");
                    Ui.Until(() => Row(m, "sExportDirSelected") == Color.Green);
                    Assert.Equal(Color.Green, Row(m, "sExportConfig"));
                }
            });
        }

        [Fact]
        public void ManuallyLocatedConfigurationIsUsed()
        {
            TestEnv.InstallEdge(false);
            string other = Path.Combine(TestEnv.NewFolder("located"), "settings.xml");
            // The located file names its own folder as the output folder, which exists, so
            // sExportDirSelected can turn green.
            File.WriteAllText(other, "<Settings><OutputFolder>" + Path.GetDirectoryName(other) + "</OutputFolder></Settings>");
            Ui.Run(() =>
            {
                using (Main m = new Main())
                {
                    m.Show();
                    Ui.Until(() => Enabled(m, "bRunConfig"));
                    using (new Dialogs(f =>
                    {
                        // The path is typed into the file dialog's plain editable ComboBox and
                        // Open is pressed, as a user would.
                        f.Controls.OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = other;
                        f.Controls.OfType<Button>().Single(b => b.Text == "Open").PerformClick();
                    }))
                    {
                        Ui.Menu(m, "manuallyLocateConfigurationToolStripMenuItem").PerformClick();
                    }
                    Ui.Until(() => Row(m, "sExportDirSelected") == Color.Green);
                    // A fresh Detector reads the choice from the registry, which proves it was
                    // stored and not just kept by the window.
                    Assert.Equal(other, new Detector().PathEdgeExportConfigFile);
                }
            });
        }

        [Fact]
        public void SearchDrivesListsValidSettingsAndSelectUsesOne()
        {
            string dir = TestEnv.NewFolder("found");
            string valid = Path.Combine(dir, "settings.xml");
            File.WriteAllText(valid, "<Settings><OutputFolder>" + dir + "</OutputFolder></Settings>");
            // settings2.xml names a folder that does not exist and must be left out of the
            // results.
            File.WriteAllText(Path.Combine(dir, "settings2.xml"), "<Settings><OutputFolder>/no/such/folder</OutputFolder></Settings>");
            // other.xml has valid content but another name and must be left out too, so the search
            // goes by file name as well as content.
            File.WriteAllText(Path.Combine(dir, "other.xml"), "<Settings><OutputFolder>" + dir + "</OutputFolder></Settings>");
            Ui.Run(() =>
            {
                using (Main m = Open())
                {
                    Click(m, "bSearchDrives");
                    // While the search runs its button is disabled and the spinner shown, until
                    // both are undone at the end.
                    Assert.False(Enabled(m, "bSearchDrives"));
                    Assert.True(Ui.Find<PictureBox>(m, "pSearchRunning").Visible);
                    // A longer limit than the other waits, for scanning the drives.
                    Ui.Until(() => Enabled(m, "bSearchDrives"), 300);
                    Assert.False(Ui.Find<PictureBox>(m, "pSearchRunning").Visible);

                    ListBox results = Ui.Find<ListBox>(m, "lSearchResults");
                    // The window has widened so that the results panel is in view.
                    Assert.True(m.Width > Ui.Find<GroupBox>(m, "gSearchResults").Left);
                    Assert.Contains(valid, results.Items.Cast<string>());
                    Assert.DoesNotContain(Path.Combine(dir, "settings2.xml"), results.Items.Cast<string>());
                    Assert.DoesNotContain(Path.Combine(dir, "other.xml"), results.Items.Cast<string>());
                    StatusStrip status = Ui.Find<StatusStrip>(m, "statusStrip");
                    // At least settings2.xml counts as invalid; other files on the machine may add
                    // more, and the counter may show thousands separators, such as "1,234".
                    Assert.True(int.Parse(status.Items["statInvalid"].Text, System.Globalization.NumberStyles.AllowThousands) >= 1);
                    // The found counter equals the listed count in the "#,##0" format, e.g. 1234
                    // shows as "1,234".
                    Assert.Equal(results.Items.Count.ToString("#,##0"), status.Items["statFound"].Text);

                    // Select stays disabled until an item in the list is selected.
                    Assert.False(Enabled(m, "bSelectFile"));
                    results.SelectedItem = valid;
                    Click(m, "bSelectFile");
                    Ui.Until(() => Row(m, "sExportConfig") == Color.Green && Row(m, "sExportDirSelected") == Color.Green);
                    Assert.Equal(valid, new Detector().PathEdgeExportConfigFile);
                }
            });
        }
    
        /// <summary>
        /// A dealer whose credentials are stored and, when asked, whose stores are mapped, with
        /// The Edge stand-in installed and configured.
        /// </summary>
        static EdgeDealer Configured(bool mapped)
        {
            TestEnv.InstallEdge(true);
            EdgeDealer dealer = TestEnv.NewDealer();
            if (mapped)
            {
                // Store 1000 is the store used in the CSV of the manual run test, so the uploader
                // can map those sales.
                dealer.StoreMapping.Add(new EdgeDealer.StoreMap { EdgeStoreID = 1000, TRAXshowroomID = 55 });
                dealer.SaveToDynamo().Wait();
            }
            // Credentials are stored straight into the registry, so the window finds them at its
            // first detection.
            new Detector().SetAPIcreds(dealer.APIkey, dealer.APIsecret);
            return dealer;
        }

        static EdgeDealer Stored(EdgeDealer dealer)
        {
            // The record is read back with the dealer's own key and secret, as Detector.LoadDealer
            // reads it.
            using (var db = new Amazon.DynamoDBv2.AmazonDynamoDBClient(dealer.APIkey, dealer.APIsecret, Amazon.RegionEndpoint.USEast1))
            using (var ctx = new Amazon.DynamoDBv2.DataModel.DynamoDBContext(db))
            {
                return ctx.Load<EdgeDealer>(dealer.APIkey);
            }
        }

        [Fact]
        public void StoreAndEmployeeMappingIsSavedToTheDealerRecord()
        {
            EdgeDealer dealer = Configured(false);
            // One entry per employee dialog, in store order, as pairs of Edge associate ID and
            // TRAX employee ID: store 1000 gets 101 → E-101 and 102 → E-102, store 1001 gets 201 →
            // E-201.
            var employees = new System.Collections.Generic.Queue<string[]>(new[] { new[] { "101", "E-101", "102", "E-102" }, new[] { "201", "E-201" } });
            Ui.Run(() =>
            {
                using (Main m = new Main())
                {
                    m.Show();
                    Ui.Until(() => Enabled(m, "bDoMapping"));
                    Assert.Equal(Color.Red, Row(m, "sMapping"));
                    using (Dialogs dialogs = new Dialogs(f =>
                    {
                        if (f is Mapping)
                        {
                            DataGridView stores = Ui.Find<DataGridView>(f, "StoreShowroomMap");
                            // Typing in the new row adds a store; the Edge store ID goes in column
                            // 0 and the showroom in column 1 of the row just made.
                            MappingTests.Type(stores, 0, stores.NewRowIndex, "1000");
                            MappingTests.Type(stores, 1, 0, "55");
                            MappingTests.Type(stores, 0, stores.NewRowIndex, "1001");
                            MappingTests.Type(stores, 1, 1, "56");
                            // A non-numeric store ID, which must bring up the error message
                            // checked below.
                            MappingTests.Type(stores, 0, stores.NewRowIndex, "A1");
                            // Moving the current cell ends the edit on the new row.
                            stores.CurrentCell = stores[0, 0];
                            // Both employee dialogs must have run, and RowCount 3 is the two
                            // stores plus the new row, so the rejected "A1" did not stay.
                            Ui.Until(() => employees.Count == 0 && stores.RowCount == 3);
                            Ui.Menu(f, "doneSaveToolStripMenuItem").PerformClick();
                        }
                        else if (f is MappingEmployee)
                        {
                            DataGridView grid = Ui.Find<DataGridView>(f, "EmployeeMap");
                            string[] typed = employees.Dequeue();
                            for (int i = 0; i < typed.Length; i += 2)
                            {
                                MappingTests.Type(grid, 0, grid.NewRowIndex, typed[i]);
                                MappingTests.Type(grid, 1, i / 2, typed[i + 1]);
                            }
                            Ui.Wait(0.2);
                            Ui.Menu(f, "doneSaveToolStripMenuItem").PerformClick();
                        }
                        else
                        {
                            // The "Map Employees" question is answered Yes so that the employee
                            // dialog opens; other message boxes are acknowledged with OK.
                            f.DialogResult = f.Text == "Map Employees" ? DialogResult.Yes : DialogResult.OK;
                        }
                    }))
                    {
                        Click(m, "bDoMapping");
                        Assert.Contains("Invalid value: The Edge StoreID entered must be numeric", dialogs.Messages);
                    }
                    Ui.Until(() => Row(m, "sMapping") == Color.Green);

                    int[] counts = null;
                    using (new Dialogs(f =>
                    {
                        if (f is Mapping)
                        {
                            DataGridView stores = Ui.Find<DataGridView>(f, "StoreShowroomMap");
                            // Column 2 holds each store's employee count: 2 for store 1000 and 1
                            // for store 1001.
                            counts = new[] { (int)stores[2, 0].Value, (int)stores[2, 1].Value };
                            f.Close();
                        }
                        else
                        {
                            f.DialogResult = DialogResult.Yes;
                        }
                    }))
                    {
                        Ui.Menu(m, "storeEmployeeMappingToolStripMenuItem").PerformClick();
                    }
                    Assert.Equal(new[] { 2, 1 }, counts);
                }
            });

            EdgeDealer saved = Stored(dealer);
            // Each store reads as "EdgeStoreID:showroom:employees", e.g. "1000:55:E-101,E-102".
            Assert.Equal(new[] { "1000:55:E-101,E-102", "1001:56:E-201" },
                         saved.StoreMapping.Select(s => s.EdgeStoreID + ":" + s.TRAXshowroomID + ":" + string.Join(",", s.EmployeeMapping.Select(e => e.TRAXemployeeID))));
            // The associate ID typed as the text "102" is stored as the number 102.
            Assert.Equal(102, saved.StoreMapping[0].EmployeeMapping[1].EdgeAssociateID);
        }

        /// <summary>
        /// Sets up the upload task through its dialog.
        /// </summary>
        static System.Collections.Generic.List<string> SetupTask(Main m)
        {
            using (Dialogs dialogs = new Dialogs(f =>
            {
                if (f is TaskCred)
                {
                    TaskCred tc = (TaskCred)f;
                    Assert.False(Ui.Find<Button>(tc, "bDone").Enabled);
                    // Enter in the user name box leaves the dialog open while there is no password
                    typeof(Control).GetMethod("OnKeyUp", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .Invoke(tc.Username, new object[] { new KeyEventArgs(Keys.Return) });
                    Assert.Equal(DialogResult.None, tc.DialogResult);
                    tc.Password.Text = "task password";
                    Assert.True(Ui.Find<Button>(tc, "bDone").Enabled);
                    Ui.Find<Button>(tc, "bDone").PerformClick();
                }
                else
                {
                    // Any other dialog, such as the installation problem message, is dismissed
                    // with Cancel.
                    f.DialogResult = DialogResult.Cancel;
                }
            }))
            {
                Click(m, "bTaskUpload");
                return dialogs.Messages;
            }
        }

        [Fact]
        public void SetupScheduledTaskRegistersTheUploader()
        {
            Configured(true);
            Ui.Run(() =>
            {
                using (Main m = new Main())
                {
                    m.Show();
                    Ui.Until(() => Enabled(m, "bTaskUpload"));
                    Assert.Equal(Color.Red, Row(m, "sTaskUpload"));
                    // Running the task by hand stays disabled until the task exists.
                    Assert.False(Ui.Menu(m, "manuallyExecuteScheduledTaskToolStripMenuItem").Enabled);

                    string uploader = Path.Combine(TestEnv.Bin, "RALLATO.Edge.Uploader.exe");
                    // The uploader is moved away so that setup finds no executable; moving it back
                    // in finally keeps it there for the rest of the test even when the assertion
                    // fails.
                    File.Move(uploader, uploader + ".moved");
                    try
                    {
                        Assert.Equal(new[] { "Installation Problem: There is a problem with the installation, the RALLATO.Edge.Uploader.exe could not be found!" }, SetupTask(m));
                    }
                    finally
                    {
                        File.Move(uploader + ".moved", uploader);
                    }

                    Assert.Empty(SetupTask(m));
                    Ui.Until(() => Row(m, "sTaskUpload") == Color.Green);
                    Assert.True(Ui.Menu(m, "manuallyExecuteScheduledTaskToolStripMenuItem").Enabled);
                    string stored = File.ReadAllText(Path.Combine(TestEnv.Tasks, "RALLATO", "Auto Upload to RALLATO.json"));
                    Assert.Contains(uploader, stored);
                    Assert.DoesNotContain("task password", stored);
                }
            });
        }

        [Fact]
        public void ManuallyExecutedTaskRunsTheUploaderOnce()
        {
            Configured(true);
            // Detection at construction gives the export folder straight away.
            string exportDir = new Detector(true).ExportDir;
            // A header and 400 sales for store 1000, the store that Configured(true) mapped.
            File.WriteAllLines(Path.Combine(exportDir, "many.csv"), new[] { "Date,Store,Associate,Amount,SaleNumber,LineNumber,ItemType" }
                .Concat(Enumerable.Range(1, 400).Select(i => "09/15/2015,1000,12345,1.00," + i + ",1,S")));
            string log = Path.Combine(TestEnv.Bin, "RALLATO.Edge.Uploader.log");
            Ui.Run(() =>
            {
                using (Main m = new Main())
                {
                    m.Show();
                    Ui.Until(() => Enabled(m, "bTaskUpload"));
                    SetupTask(m);
                    Ui.Until(() => Ui.Menu(m, "manuallyExecuteScheduledTaskToolStripMenuItem").Enabled);

                    // Deleted from the scheduler after the window's last refresh
                    string task = Path.Combine(TestEnv.Tasks, "RALLATO", "Auto Upload to RALLATO.json");
                    string definition = File.ReadAllText(task);
                    File.Delete(task);
                    // The menu item is still enabled from the last refresh, so the missing
                    // definition shows up only when the run is attempted.
                    Assert.Equal(new[] { "Problem Starting Task: Unable to start the task manually:\nThe scheduled task was not found" }, Execute(m));

                    File.WriteAllText(task, definition);
                    Assert.StartsWith("Success: The scheduled task was started", Execute(m).Single());
                    // A second start while the uploader still runs finds the first run's recorded
                    // process alive and reports it as already running.
                    Assert.StartsWith("Already Running: ", Execute(m).Single());
                }
            });
            // The uploader removes the CSV once it has processed it; this allows a longer limit.
            Ui.Until(() => !File.Exists(Path.Combine(exportDir, "many.csv")), 120);
            Ui.Until(() => File.ReadAllText(log).Contains("Edge/RALLATO Exporter Complete"));
            // The log shows the uploader processed this very file.
            Assert.Contains("Processing " + Path.Combine(exportDir, "many.csv"), File.ReadAllText(log));
        }

        static System.Collections.Generic.List<string> Execute(Main m)
        {
            using (Dialogs dialogs = new Dialogs(f => f.DialogResult = DialogResult.OK))
            {
                Ui.Menu(m, "manuallyExecuteScheduledTaskToolStripMenuItem").PerformClick();
                // The run's result is shown after the click returns, so the wait is for the first
                // message.
                Ui.Until(() => dialogs.Messages.Count > 0);
                return dialogs.Messages;
            }
        }

        [Fact]
        public void TroubleshootingDataIsSentToTheTopic()
        {
            EdgeDealer dealer = Configured(false);
            System.Collections.Generic.List<string> said = null;
            Ui.Run(() =>
            {
                using (Main m = new Main())
                {
                    m.Show();
                    Ui.Until(() => Row(m, "sAPIcredsChecked") == Color.Green);
                    // The working endpoint is kept so it can be restored in finally and set again
                    // by the callback.
                    string aws = TestEnv.Endpoint;
                    try
                    {
                        using (Dialogs dialogs = new Dialogs(f =>
                        {
                            // The retry reaches the server
                            Environment.SetEnvironmentVariable("AWS_ENDPOINT_URL", aws);
                            f.DialogResult = f.Text == "Problem with Transmission..." ? DialogResult.Retry : DialogResult.OK;
                        }))
                        {
                            // The first request finds no server
                            System.Net.Sockets.TcpListener closed = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
                            closed.Start();
                            // Port 0 gets a free port from the system; stopping the listener
                            // leaves nothing listening there, so the first publish cannot connect.
                            Environment.SetEnvironmentVariable("AWS_ENDPOINT_URL", "http://127.0.0.1:" + ((System.Net.IPEndPoint)closed.LocalEndpoint).Port);
                            closed.Stop();
                            Ui.Menu(m, "sendTroubleshootingDataToRALLATOSupportToolStripMenuItem").PerformClick();
                            // Two messages are expected: the failure, then the success after the
                            // retry.
                            Ui.Until(() => dialogs.Messages.Count > 1);
                            said = dialogs.Messages;
                        }
                    }
                    finally
                    {
                        // The variable is process-wide and the SNS client reads it on every
                        // publish, so it is restored even when the test fails.
                        Environment.SetEnvironmentVariable("AWS_ENDPOINT_URL", aws);
                    }
                }
            });
            Assert.Equal(new[] { "Problem with Transmission...: There was a problem transmitting the troubleshooting information to RALLATO.",
                                 "Information Sent...: Successfully sent troubleshooting information to RALLATO" }, said);

            using (AmazonSQSClient sqs = new AmazonSQSClient("a", "b", Amazon.RegionEndpoint.USEast1))
            {
                string inbox = sqs.GetQueueUrlAsync("EdgeTroubleshooting-inbox").Result.QueueUrl;
                string found = null;
                // Up to 20 polls of up to 10 messages each; every message received is deleted, and
                // the one naming this dealer's key is kept.
                for (int i = 0; i < 20 && found == null; i++)
                {
                    foreach (Amazon.SQS.Model.Message message in sqs.ReceiveMessageAsync(new ReceiveMessageRequest(inbox) { MaxNumberOfMessages = 10 }).Result.Messages ?? new System.Collections.Generic.List<Amazon.SQS.Model.Message>())
                    {
                        sqs.DeleteMessageAsync(inbox, message.ReceiptHandle).Wait();
                        if (message.Body.Contains(dealer.APIkey))
                        {
                            found = message.Body;
                        }
                    }
                }
                Assert.NotNull(found);
                // The body carries Detector.ToString's report, which shows the credentials as
                // provided and confirmed at the time of sending.
                Assert.Contains("credentials provided: True, confirmed: True", found);
            }
        }
    }
}
