using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RALLATO.Tests
{
    /// <summary>
    /// Holds what the tests share: the temp registry and task store that tests/run points the
    /// process at before it starts, the AWS stand-in's endpoint, The Edge stand-in and the program
    /// folders.
    /// </summary>
    static class TestEnv
    {
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "RALLATO.Tests." + Guid.NewGuid().ToString("N"));
        public static readonly string Bin = Path.GetDirectoryName(typeof(TestEnv).Assembly.Location);
        public static readonly string Repo = Path.GetFullPath(Path.Combine(Bin, "..", "..", "..", "..", ".."));
        public static readonly string Tasks = Environment.GetEnvironmentVariable("TASK_SCHEDULER_STORE");

        static TestEnv()
        {
            // Mono reads MONO_REGISTRY_PATH once, at the process's first registry call
            Assert.False(String.IsNullOrEmpty(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH")), "MONO_REGISTRY_PATH must name a temp folder (tests/run)");
            Assert.False(String.IsNullOrEmpty(Tasks), "TASK_SCHEDULER_STORE must name a temp folder (tests/run)");
            Assert.False(String.IsNullOrEmpty(Endpoint), "AWS_ENDPOINT_URL must name the AWS stand-in (stubs/aws/standin.py)");
        }

        public static string Endpoint
        {
            get { return Environment.GetEnvironmentVariable("AWS_ENDPOINT_URL"); }
        }

        /// <summary>
        /// Nothing installed, configured or registered.
        /// </summary>
        public static void Reset()
        {
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\RALLATO", false);
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\The Edge", false);
            if (Directory.Exists(Tasks))
            {
                Directory.Delete(Tasks, true);
            }
        }

        public static string NewFolder(string name)
        {
            string dir = Path.Combine(Root, name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Installs The Edge stand-in and, when asked, runs its configuration (-i); returns its folder.
        /// </summary>
        public static string InstallEdge(bool configure)
        {
            string dir = NewFolder("edge");
            Assert.Equal(0, RunExe(Path.Combine(Bin, "EdgeRallatoExport.exe"), "-install \"" + dir + "\""));
            if (configure)
            {
                Assert.Equal(0, RunExe(Path.Combine(dir, "EdgeRallatoExport.exe"), "-i"));
            }
            return dir;
        }

        /// <summary>
        /// A new dealer record with its own queue in the AWS stand-in.
        /// </summary>
        public static RALLATO.ALRARIX.Model.EdgeDealer NewDealer()
        {
            string key = "KEY" + Guid.NewGuid().ToString("N").Substring(0, 12).ToUpperInvariant();
            var dealer = new RALLATO.ALRARIX.Model.EdgeDealer(new Random().Next(2000, 999999)) { APIkey = key, APIsecret = "secret-" + key };
            using (var sqs = new Amazon.SQS.AmazonSQSClient(dealer.APIkey, dealer.APIsecret, Amazon.RegionEndpoint.USEast1))
            {
                dealer.SQSqueue = sqs.CreateQueueAsync("dealer-" + key).Result.QueueUrl;
            }
            dealer.SaveToDynamo().Wait();
            return dealer;
        }

        public static int RunExe(string exe, string arguments)
        {
            using (Process p = Process.Start(new ProcessStartInfo(exe, arguments) { UseShellExecute = false }))
            {
                Assert.True(p.WaitForExit(120000), exe + " did not end");
                return p.ExitCode;
            }
        }
    }

    /// <summary>
    /// Runs all the forms on one UI thread, and pumps its messages while a test waits.
    /// </summary>
    static class Ui
    {
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        static Ui()
        {
            Thread t = new Thread(() =>
            {
                foreach (Action a in work.GetConsumingEnumerable())
                {
                    a();
                }
            });
            t.SetApartmentState(ApartmentState.STA);
            t.IsBackground = true;
            t.Start();
        }

        public static void Run(Action test)
        {
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try
                    {
                        test();
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
            }
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        /// <summary>
        /// Pumps messages until the condition holds; fails after the timeout.
        /// </summary>
        public static void Until(Func<bool> condition, int seconds = 30)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(sw.Elapsed.TotalSeconds < seconds, "timed out waiting");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static void Wait(double seconds)
        {
            Stopwatch sw = Stopwatch.StartNew();
            Until(() => sw.Elapsed.TotalSeconds >= seconds);
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static ToolStripMenuItem Menu(Form form, string name)
        {
            return form.MainMenuStrip.Items.Cast<ToolStripMenuItem>()
                .SelectMany(top => top.DropDownItems.OfType<ToolStripMenuItem>().Concat(new[] { top }))
                .Single(item => item.Name == name);
        }

        /// <summary>
        /// The text a message box shows, with its caption.
        /// </summary>
        public static string MessageOf(Form box)
        {
            var text = box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            return box.Text + ": " + (text == null ? "" : text.GetValue(box));
        }
    }

    /// <summary>
    /// While it lives, hands each window that opens to the handler once, and
    /// keeps what message boxes said; a handler's failure is thrown when it ends.
    /// </summary>
    sealed class Dialogs : IDisposable
    {
        public readonly List<string> Messages = new List<string>();
        readonly HashSet<Form> seen = new HashSet<Form>();
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
        Exception failed;

        public Dialogs(Action<Form> handle)
        {
            seen.UnionWith(Application.OpenForms.Cast<Form>());
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f.Visible && seen.Add(f))
                    {
                        if (f.GetType().Name == "MessageBoxForm")
                        {
                            Messages.Add(Ui.MessageOf(f));
                        }
                        // Once this tick has returned, so that the handler may open further windows
                        f.BeginInvoke((Action)(() =>
                        {
                            try
                            {
                                handle(f);
                            }
                            catch (Exception ex)
                            {
                                failed = failed ?? ex;
                            }
                        }));
                    }
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
            if (failed != null)
            {
                ExceptionDispatchInfo.Capture(failed).Throw();
            }
        }
    }
}
