/*
 * Tests check what Detector reports about the local setup, and that DriveSearcher finds settings
 * files. Each Detector test starts from TestEnv.Reset, then installs or registers one piece and
 * checks the matching flag. A Detector built with true has already detected, while one built
 * without it needs RunDetection. That is why tests call RunDetection().Wait() after changing
 * files, credentials or stored records. Credential and mapping checks go to the AWS endpoint that
 * TestEnv configures.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32.TaskScheduler;
using RALLATO.ALRARIX.Detect;
using RALLATO.ALRARIX.Model;
using Xunit;

namespace RALLATO.Tests
{
    public class DetectorTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this reset runs before each one, and no
        /// test sees another's files, credentials or tasks.
        /// </summary>
        public DetectorTests()
        {
            TestEnv.Reset();
        }

        [Fact]
        public void WithNothingInstalledEveryFlagIsFalse()
        {
            Detector d = new Detector(true);
            Assert.False(d.HasTheEdge);
            Assert.False(d.HasExportConfig);
            Assert.False(d.HasExportDir);
            Assert.False(d.HasAPIcreds);
            Assert.False(d.HasAPIcredsChecked);
            Assert.False(d.HasMapping);
            Assert.False(d.HasTaskUpload);
            // With no config file found, the path is expected to be an empty string, not null.
            Assert.Equal("", d.PathEdgeExportConfigFile);
        }

        [Fact]
        public void TheEdgeAndItsExportConfigurationAreFound()
        {
            string edge = TestEnv.InstallEdge(false);
            Detector d = new Detector(true);
            Assert.True(d.HasTheEdge);
            Assert.Equal(Path.Combine(edge, "EdgeRallatoExport.exe"), d.PathEdgeRallatoExportExe);
            Assert.False(d.HasExportConfig);

            // Running the exporter with -i writes its configuration, but the existing detector
            // only notices it after RunDetection.
            Assert.Equal(0, TestEnv.RunExe(d.PathEdgeRallatoExportExe, "-i"));
            d.RunDetection().Wait();
            Assert.True(d.HasExportConfig);
            Assert.True(d.HasExportDir);
            Assert.Equal(Path.Combine(edge, "Export"), d.ExportDir);
            Assert.Equal(d.ExportDir, Detector.ReadConfigXML(d.PathEdgeExportConfigFile).OutputFolder);
        }

        [Fact]
        public void AChosenSettingsFileIsKeptAndItsFolderMustExist()
        {
            TestEnv.InstallEdge(true);
            string other = Path.Combine(TestEnv.NewFolder("settings"), "settings2.xml");
            File.WriteAllText(other, "<Settings><OutputFolder>/no/such/folder</OutputFolder></Settings>");

            // The path is set on a throwaway instance, yet a new Detector reports it, so the
            // setter's choice outlives the instance that made it.
            new Detector().PathEdgeExportConfigFile = other;
            Detector d = new Detector(true);
            Assert.Equal(other, d.PathEdgeExportConfigFile);
            Assert.True(d.HasExportConfig);
            Assert.False(d.HasExportDir);
            // Reading the same file directly throws when its output folder is missing, while the
            // detector instead reports HasExportDir false.
            Assert.Throws<DirectoryNotFoundException>(() => Detector.ReadConfigXML(other).OutputFolder);

            // A file whose root is not Settings no longer counts as an export config once
            // detection runs again.
            File.WriteAllText(other, "<NotSettings />");
            d.RunDetection().Wait();
            Assert.False(d.HasExportConfig);
        }

        [Fact]
        public void CredentialsAreConfirmedOnlyAgainstTheDealerRecord()
        {
            EdgeDealer dealer = TestEnv.NewDealer();
            Detector d = new Detector();
            // Stored credentials count as present whatever their values, but they are only
            // confirmed when both key and secret match a dealer record.
            d.SetAPIcreds(dealer.APIkey, "wrong");
            d.RunDetection().Wait();
            Assert.True(d.HasAPIcreds);
            Assert.False(d.HasAPIcredsChecked);

            d.SetAPIcreds("NOSUCHKEY", dealer.APIsecret);
            d.RunDetection().Wait();
            Assert.False(d.HasAPIcredsChecked);

            d.SetAPIcreds(dealer.APIkey, dealer.APIsecret);
            // SetAPIcreds persists the pair, so a fresh detector confirms them and takes the queue
            // URL from the matching dealer.
            Detector confirmed = new Detector(true);
            Assert.True(confirmed.HasAPIcredsChecked);
            Assert.Equal(dealer.SQSqueue, confirmed.QueueURL);
            Assert.Contains(dealer.APIkey, confirmed.ToString());

            // A service that refuses the credentials, as AWS does for an unknown key
            string endpoint = TestEnv.Endpoint;
            using (System.Net.HttpListener refusing = new System.Net.HttpListener())
            {
                refusing.Prefixes.Add("http://127.0.0.1:5999/");
                refusing.Start();
                refusing.BeginGetContext(Refuse, refusing);
                // Every AWS call now goes to the refusing listener, and the finally block restores
                // the TestEnv endpoint so later tests still reach it.
                Environment.SetEnvironmentVariable("AWS_ENDPOINT_URL", "http://127.0.0.1:5999");
                try
                {
                    Detector refused = new Detector(true);
                    Assert.True(refused.HasAPIcreds);
                    Assert.False(refused.HasAPIcredsChecked);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("AWS_ENDPOINT_URL", endpoint);
                }
            }
        }

        /// <summary>
        /// Answers each request with a 400 error body, then re-arms the listener so every later
        /// call in the test is refused too.
        /// </summary>
        static void Refuse(IAsyncResult call)
        {
            System.Net.HttpListener listener = (System.Net.HttpListener)call.AsyncState;
            System.Net.HttpListenerContext context = listener.EndGetContext(call);
            byte[] body = System.Text.Encoding.UTF8.GetBytes("{\"__type\":\"com.amazon.coral.service#UnrecognizedClientException\",\"message\":\"The security token included in the request is invalid.\"}");
            context.Response.StatusCode = 400;
            context.Response.ContentType = "application/x-amz-json-1.0";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
            listener.BeginGetContext(Refuse, listener);
        }

        [Fact]
        public void ASavedMappingIsKeptAcrossRefreshes()
        {
            EdgeDealer dealer = TestEnv.NewDealer();
            Detector d = new Detector();
            d.SetAPIcreds(dealer.APIkey, dealer.APIsecret);
            d.RunDetection().Wait();
            Assert.False(d.HasMapping);

            d.DealerInfo.StoreMapping = new List<EdgeDealer.StoreMap> { new EdgeDealer.StoreMap { EdgeStoreID = 1, TRAXshowroomID = 2 } };
            // The refresh starts while the save is still pending, and the mapping must still be
            // reported once both finish.
            System.Threading.Tasks.Task save = d.DealerInfo.SaveToDynamo();
            d.RunDetection().Wait();
            save.Wait();
            Assert.True(d.HasMapping);
            // A new detector reads the saved mapping back from the store.
            Assert.True(new Detector(true).HasMapping);

            EdgeDealer other = TestEnv.NewDealer();
            // Switching to another dealer's credentials drops the previous dealer's mapping on the
            // next detection.
            d.SetAPIcreds(other.APIkey, other.APIsecret);
            d.RunDetection().Wait();
            Assert.False(d.HasMapping);
        }

        [Fact]
        public void TheUploadTaskIsFoundInTheRallatoFolder()
        {
            using (TaskService ts = new TaskService())
            {
                TaskDefinition td = ts.NewTask();
                td.Actions.Add(new ExecAction("/bin/true", null, null));
                // A task with the right name in another folder must not count, because only the
                // RALLATO folder is searched.
                ts.GetFolder(@"\").CreateFolder("Other", null, false).RegisterTaskDefinition("Auto Upload to RALLATO", td, TaskCreation.CreateOrUpdate, "u", "p", TaskLogonType.Password, null);
                Assert.False(new Detector(true).HasTaskUpload);

                ts.GetFolder(@"\").CreateFolder("RALLATO", null, false).RegisterTaskDefinition("Auto Upload to RALLATO", td, TaskCreation.CreateOrUpdate, "u", "p", TaskLogonType.Password, null);
                Assert.True(new Detector(true).HasTaskUpload);
            }
        }
    }

    public class DriveSearcherTests
    {
        [Fact]
        public void FindsSettingsFilesOnTheDrivesWithoutFollowingLinks()
        {
            string dir = TestEnv.NewFolder("search");
            string nested = Directory.CreateDirectory(Path.Combine(dir, "a", "b")).FullName;
            File.WriteAllText(Path.Combine(dir, "settings.xml"), "<Settings />");
            File.WriteAllText(Path.Combine(nested, "Settings12.xml"), "<Settings />");
            File.WriteAllText(Path.Combine(nested, "settings.xml.bak"), "");
            File.WriteAllText(Path.Combine(nested, "mysettings.xml"), "");
            Assert.Equal(0, TestEnv.RunExe("ln", "-s \"" + dir + "\" \"" + Path.Combine(nested, "loop") + "\""));

            List<string> found = new List<string>();
            int[] last = null;
            // The pattern matches whole file names, ignoring case: settings.xml and Settings12.xml
            // match, while settings.xml.bak and mysettings.xml do not.
            using (DriveSearcher ds = new DriveSearcher("settings[0-9]{0,}.xml"))
            {
                ds.FileFound += f => found.Add(f.FullName);
                ds.StatUpdate += (files, dirs, denied, matched) => last = new[] { files, dirs, denied, matched };
                ds.SearchAllDrives().Wait();
            }

            // Results from elsewhere on the drives are filtered out. Exactly two hits under dir
            // show the loop link back to dir was not followed, since following it would report the
            // same files again.
            Assert.Equal(new[] { Path.Combine(dir, "settings.xml"), Path.Combine(nested, "Settings12.xml") },
                         found.Where(f => f.StartsWith(dir)).OrderBy(f => f.Length));
            Assert.Equal(found.Count, last[3]);
            // The last stats cover whole drives, not just the test folder, so the file and folder
            // counts run far beyond what this test created.
            Assert.True(last[0] > 1000 && last[1] > 100);
        }
    }
}
