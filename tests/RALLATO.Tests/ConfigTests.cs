using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Amazon.SQS;
using Amazon.SQS.Model;
using Microsoft.Win32.TaskScheduler;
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
            TestEnv.Reset();
        }

        static Main Open()
        {
            Main m = new Main();
            m.Show();
            // The designer shows this row green; the first refresh sets it from the detection
            Ui.Until(() => Row(m, "sEdgeDetect") == Color.Red);
            return m;
        }

        static Color Row(Form m, string status)
        {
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
                Click(m, "bAPIcreds");
            }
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
                        Assert.Equal(Color.Red, Row(m, row));
                    }
                    Assert.False(Enabled(m, "bRunConfig") || Enabled(m, "bDoMapping") || Enabled(m, "bTaskUpload"));
                    Assert.True(Enabled(m, "bSearchDrives"));
                    Assert.Equal(Ui.Find<GroupBox>(m, "gSearchResults").Left, m.Width);

                    TestEnv.InstallEdge(true);
                    Ui.Menu(m, "refreshToolStripMenuItem").PerformClick();
                    Ui.Until(() => Row(m, "sExportDirSelected") == Color.Green);
                    Assert.Equal(Color.Green, Row(m, "sEdgeDetect"));
                    Assert.Equal(Color.Green, Row(m, "sExportConfig"));
                    Assert.True(Enabled(m, "bRunConfig"));
                    Assert.Equal(Keys.F5, Ui.Menu(m, "refreshToolStripMenuItem").ShortcutKeys);
                }
            });
        }

        [Fact]
        public void CredentialsAreSavedAndConfirmedOnlyWhenTheyMatchTheDealer()
        {
            EdgeDealer dealer = TestEnv.NewDealer();
            Ui.Run(() =>
            {
                using (Main m = Open())
                {
                    EnterCredentials(m, dealer.APIkey, "wrong secret");
                    Ui.Wait(0.5);
                    Assert.Equal(Color.Red, Row(m, "sAPIcredsChecked"));
                    Assert.False(Enabled(m, "bDoMapping"));

                    EnterCredentials(m, dealer.APIkey, dealer.APIsecret);
                    Ui.Until(() => Row(m, "sAPIcredsChecked") == Color.Green);
                    Assert.True(Enabled(m, "bDoMapping"));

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
            TestEnv.InstallEdge(false);
            Ui.Run(() =>
            {
                using (Main m = new Main())
                {
                    m.Show();
                    Ui.Until(() => Enabled(m, "bRunConfig"));
                    Assert.Equal(Color.Red, Row(m, "sExportConfig"));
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
            File.WriteAllText(other, "<Settings><OutputFolder>" + Path.GetDirectoryName(other) + "</OutputFolder></Settings>");
            Ui.Run(() =>
            {
                using (Main m = new Main())
                {
                    m.Show();
                    Ui.Until(() => Enabled(m, "bRunConfig"));
                    using (new Dialogs(f =>
                    {
                        f.Controls.OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = other;
                        f.Controls.OfType<Button>().Single(b => b.Text == "Open").PerformClick();
                    }))
                    {
                        Ui.Menu(m, "manuallyLocateConfigurationToolStripMenuItem").PerformClick();
                    }
                    Ui.Until(() => Row(m, "sExportDirSelected") == Color.Green);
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
            File.WriteAllText(Path.Combine(dir, "settings2.xml"), "<Settings><OutputFolder>/no/such/folder</OutputFolder></Settings>");
            File.WriteAllText(Path.Combine(dir, "other.xml"), "<Settings><OutputFolder>" + dir + "</OutputFolder></Settings>");
            Ui.Run(() =>
            {
                using (Main m = Open())
                {
                    Click(m, "bSearchDrives");
                    Assert.False(Enabled(m, "bSearchDrives"));
                    Assert.True(Ui.Find<PictureBox>(m, "pSearchRunning").Visible);
                    Ui.Until(() => Enabled(m, "bSearchDrives"), 300);
                    Assert.False(Ui.Find<PictureBox>(m, "pSearchRunning").Visible);

                    ListBox results = Ui.Find<ListBox>(m, "lSearchResults");
                    Assert.True(m.Width > Ui.Find<GroupBox>(m, "gSearchResults").Left);
                    Assert.Contains(valid, results.Items.Cast<string>());
                    Assert.DoesNotContain(Path.Combine(dir, "settings2.xml"), results.Items.Cast<string>());
                    Assert.DoesNotContain(Path.Combine(dir, "other.xml"), results.Items.Cast<string>());
                    StatusStrip status = Ui.Find<StatusStrip>(m, "statusStrip");
                    Assert.True(int.Parse(status.Items["statInvalid"].Text, System.Globalization.NumberStyles.AllowThousands) >= 1);
                    Assert.Equal(results.Items.Count.ToString("#,##0"), status.Items["statFound"].Text);

                    Assert.False(Enabled(m, "bSelectFile"));
                    results.SelectedItem = valid;
                    Click(m, "bSelectFile");
                    Ui.Until(() => Row(m, "sExportConfig") == Color.Green && Row(m, "sExportDirSelected") == Color.Green);
                    Assert.Equal(valid, new Detector().PathEdgeExportConfigFile);
                }
            });
        }
    }
}
