// Stand-in for the TaskScheduler package (Microsoft.Win32.TaskScheduler), whose Windows Task
// Scheduler service these machines lack. It holds only the members that the config program and
// Detector call. Registered definitions are kept on disk, one JSON file a task (no password kept),
// in the folder that TASK_SCHEDULER_STORE names (else CommonApplicationData/TaskScheduler); a task
// folder is a folder there. Run starts the task's ExecAction and records the run's process id
// beside the definition. Triggers are recorded, not fired: nothing here runs a scheduler.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace Microsoft.Win32.TaskScheduler
{
    public enum TaskRunLevel { LUA, Highest }
    public enum TaskCreation { CreateOrUpdate = 6 }
    public enum TaskLogonType { None, Password, S4U, InteractiveToken }

    public sealed class TaskService : IDisposable
    {
        internal static readonly JsonSerializerSettings Json = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto, Formatting = Formatting.Indented };

        internal static string Root
        {
            get
            {
                string store = Environment.GetEnvironmentVariable("TASK_SCHEDULER_STORE");
                return String.IsNullOrEmpty(store)
                    ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TaskScheduler")
                    : store;
            }
        }

        public TaskDefinition NewTask()
        {
            return new TaskDefinition();
        }

        /// <summary>
        /// Null when the folder does not exist.
        /// </summary>
        public TaskFolder GetFolder(string folderName)
        {
            Directory.CreateDirectory(Root);
            string path = Path.Combine(Root, folderName.Trim('\\').Replace('\\', Path.DirectorySeparatorChar));
            return Directory.Exists(path) ? new TaskFolder(path) : null;
        }

        /// <summary>
        /// An empty body in this stub; the library's Dispose releases its connection to the Task
        /// Scheduler service.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class TaskFolder
    {
        readonly string path;

        internal TaskFolder(string path)
        {
            this.path = path;
        }

        public TaskFolder CreateFolder(string subFolderName, string sddlForm, bool exceptionOnExists)
        {
            string sub = Path.Combine(path, subFolderName);
            if (Directory.Exists(sub) && exceptionOnExists)
            {
                throw new IOException("The folder " + subFolderName + " already exists");
            }
            Directory.CreateDirectory(sub);
            return new TaskFolder(sub);
        }

        /// <summary>
        /// In this stub createType and sddl are ignored and the password is neither kept nor
        /// checked, so the file is always overwritten; the Task Scheduler service checks the
        /// account and password of a Password logon and refuses a wrong pair.
        /// </summary>
        public Task RegisterTaskDefinition(string path, TaskDefinition definition, TaskCreation createType, string userId, string password, TaskLogonType logonType, string sddl)
        {
            string file = Path.Combine(this.path, path + ".json");
            definition.Principal.UserId = userId;
            definition.Principal.LogonType = logonType;
            File.WriteAllText(file, JsonConvert.SerializeObject(definition, TaskService.Json));
            return new Task(file);
        }

        public TaskCollection GetTasks(Regex filter)
        {
            var tasks = new TaskCollection();
            tasks.AddRange(Directory.GetFiles(this.path, "*.json")
                .Where(f => filter == null || filter.IsMatch(Path.GetFileNameWithoutExtension(f)))
                .Select(f => new Task(f)));
            return tasks;
        }
    }

    public class TaskCollection : List<Task>
    {
    }

    public class Task
    {
        const int SCHED_S_TASK_RUNNING = 0x00041301;
        const int SCHED_E_ALREADY_RUNNING = unchecked((int)0x8004131F);
        readonly string file;

        internal Task(string file)
        {
            this.file = file;
        }

        TaskDefinition Definition
        {
            get { return JsonConvert.DeserializeObject<TaskDefinition>(File.ReadAllText(file), TaskService.Json); }
        }

        /// <summary>
        /// Starts every ExecAction of the task, unless a run of it is still going.
        /// </summary>
        public RunningTask Run(params string[] parameters)
        {
            string pidFile = Path.ChangeExtension(file, ".pid");
            Process running = File.Exists(pidFile) ? FindProcess(int.Parse(File.ReadAllText(pidFile))) : null;
            if (running != null)
            {
                return new RunningTask(running, SCHED_E_ALREADY_RUNNING);
            }
            Process started = null;
            foreach (ExecAction action in Definition.Actions.OfType<ExecAction>())
            {
                started = Process.Start(new ProcessStartInfo(action.Path, action.Arguments ?? "")
                {
                    WorkingDirectory = action.WorkingDirectory ?? "",
                    UseShellExecute = false
                });
                File.WriteAllText(pidFile, started.Id.ToString());
            }
            return new RunningTask(started, SCHED_S_TASK_RUNNING);
        }

        static Process FindProcess(int id)
        {
            try
            {
                Process p = Process.GetProcessById(id);
                return p.HasExited ? null : p;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }
    }

    /// <summary>
    /// LastTaskResult is SCHED_S_TASK_RUNNING while the run goes on, then its exit code;
    /// SCHED_E_ALREADY_RUNNING when the task was already running.
    /// </summary>
    public class RunningTask
    {
        readonly Process process;
        readonly int result;

        internal RunningTask(Process process, int result)
        {
            this.process = process;
            this.result = result;
        }

        public int LastTaskResult
        {
            get { return process != null && process.HasExited && result >= 0 ? process.ExitCode : result; }
        }
    }

    public class TaskDefinition
    {
        public RegistrationInfo RegistrationInfo { get; } = new RegistrationInfo();
        public List<Trigger> Triggers { get; } = new List<Trigger>();
        public List<Action> Actions { get; } = new List<Action>();
        public TaskPrincipal Principal { get; } = new TaskPrincipal();
    }

    public class RegistrationInfo
    {
        public string Author { get; set; }
        public string Description { get; set; }
        public Version Version { get; set; }
    }

    public class TaskPrincipal
    {
        public TaskRunLevel RunLevel { get; set; }
        public string UserId { get; set; }
        public TaskLogonType LogonType { get; set; }
    }

    public abstract class Trigger
    {
        public DateTime StartBoundary { get; set; }
        public TimeSpan ExecutionTimeLimit { get; set; }
    }

    public class DailyTrigger : Trigger
    {
        public short DaysInterval { get; set; }
    }

    public abstract class Action
    {
    }

    public class ExecAction : Action
    {
        public ExecAction()
        {
        }

        public ExecAction(string path, string arguments, string workingDirectory)
        {
            Path = path;
            Arguments = arguments;
            WorkingDirectory = workingDirectory;
        }

        public string Path { get; set; }
        public string Arguments { get; set; }
        public string WorkingDirectory { get; set; }
    }
}
