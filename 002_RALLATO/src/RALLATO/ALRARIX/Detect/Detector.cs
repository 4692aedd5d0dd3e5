/*
 * Gathers the state of the integration into read-only properties: Detect reads The Edge's install
 * folder from HKLM, looks for the exporter there, parses the exporter's settings file for its
 * output folder, reads the API key and secret stored under RALLATO's own HKLM key, loads the
 * dealer record from DynamoDB with them and looks for the upload task in the scheduler's \RALLATO
 * folder. Until Detect runs, from the constructor with true or from RunDetection on a pool thread,
 * the flags stay false and the paths null. APIkey, APIsecret and PathEdgeExportConfigFile go to
 * the registry on every read, so values written through SetAPIcreds or the setter count from the
 * next detection on. DealerInfo carries over between runs and is loaded again only when the key
 * changes.
 */
using Amazon;
using Amazon.DynamoDBv2;
using Amazon.DynamoDBv2.DataModel;
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using RALLATO.ALRARIX.Model;
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace RALLATO.ALRARIX.Detect
{
    /// <summary>
    /// Detects The Edge, its RALLATO export configuration, the dealer's API credentials and
    /// mapping and the upload task, and stores RALLATO's own settings in the registry.
    /// </summary>
    public class Detector
    {
        const string RallatoKey = @"SOFTWARE\RALLATO\Edge";
        const string EdgeKey = @"SOFTWARE\The Edge";
        const string ExporterExe = "EdgeRallatoExport.exe";

        /// <summary>
        /// Opens RALLATO's registry key, creating it when missing; throws SecurityException when
        /// the registry can't be opened for writing.
        /// </summary>
        public Detector()
        {
            // Opening and disposing the key straight away means it exists before any property
            // reads it, and a missing write right fails here rather than at a later read or write.
            using (OpenSettings())
            {
            }
        }

        /// <summary>
        /// With true the detection runs at once, so the results can be read straight away.
        /// </summary>
        public Detector(bool runDetection) : this()
        {
            if (runDetection)
            {
                Detect();
            }
        }

        public bool HasTheEdge { get; private set; }
        public string PathEdgeConfigDir { get; private set; }
        public string PathEdgeRallatoExportExe { get; private set; }
        public bool HasExportConfig { get; private set; }
        public string ExportDir { get; private set; }
        public bool HasExportDir { get; private set; }
        public bool HasAPIcreds { get; private set; }
        public bool HasAPIcredsChecked { get; private set; }
        public EdgeDealer DealerInfo { get; private set; }
        public bool HasTaskUpload { get; private set; }

        public bool HasMapping
        {
            // False when no dealer was loaded, or when its StoreMapping is null or empty.
            get { return DealerInfo != null && DealerInfo.StoreMapping != null && DealerInfo.StoreMapping.Count > 0; }
        }

        public string QueueURL
        {
            get { return DealerInfo == null ? null : DealerInfo.SQSqueue; }
        }

        public string APIkey
        {
            get { return ReadSetting("APIkey"); }
        }

        public string APIsecret
        {
            get { return ReadSetting("APIsecret"); }
        }

        /// <summary>
        /// The exporter's settings file: the one chosen and stored in the registry, else
        /// settings.xml in The Edge's folder.
        /// </summary>
        public string PathEdgeExportConfigFile
        {
            get
            {
                string chosen = ReadSetting("ExportConfigFile");
                if (!String.IsNullOrEmpty(chosen))
                {
                    return chosen;
                }
                // With no stored choice and no install folder the result is "", not null;
                // File.OpenRead then throws on the empty path, and Detect catches that.
                return PathEdgeConfigDir == null ? "" : Path.Combine(PathEdgeConfigDir, "settings.xml");
            }
            // WriteSetting stores null as "", which the getter treats as no choice, so setting
            // null falls back to The Edge's settings.xml.
            set { WriteSetting("ExportConfigFile", value); }
        }

        public void SetAPIcreds(string key, string secret)
        {
            WriteSetting("APIkey", key);
            WriteSetting("APIsecret", secret);
        }

        public System.Threading.Tasks.Task RunDetection()
        {
            // Detect sets the properties one at a time on a pool thread, so they are all current
            // only once the returned task has completed.
            return System.Threading.Tasks.Task.Run(() => Detect());
        }

        private void Detect()
        {
            using (RegistryKey edge = Registry.LocalMachine.OpenSubKey(EdgeKey))
            {
                // A missing key, a missing InstallDir or a value that is not a string gives null,
                // and every path and flag built on the folder then stays null or false.
                PathEdgeConfigDir = edge == null ? null : edge.GetValue("InstallDir") as string;
            }
            PathEdgeRallatoExportExe = PathEdgeConfigDir == null ? null : Path.Combine(PathEdgeConfigDir, ExporterExe);
            // HasTheEdge needs the exporter to exist in that folder; a registry entry alone is not
            // enough.
            HasTheEdge = PathEdgeRallatoExportExe != null && File.Exists(PathEdgeRallatoExportExe);

            ExportSettings settings = null;
            try
            {
                // Read through the property, so a file chosen and stored in the registry wins over
                // The Edge's default settings.xml.
                settings = ReadConfigXML(PathEdgeExportConfigFile);
            }
            catch (Exception)
            {
                // No settings file, or not one of the exporter's
            }
            HasExportConfig = settings != null;
            ExportDir = settings == null ? null : settings.OutputFolderSetting;
            // ExportDir keeps the configured text even when that folder is missing; only
            // HasExportDir checks that it exists.
            HasExportDir = ExportDir != null && Directory.Exists(ExportDir);

            string key = APIkey;
            string secret = APIsecret;
            HasAPIcreds = !String.IsNullOrEmpty(key) && !String.IsNullOrEmpty(secret);
            // Example: key K stored with a wrong secret makes LoadDealer fail and return null;
            // once the right secret is stored, DealerInfo is still null, so the record is loaded
            // again.
            if (!HasAPIcreds)
            {
                DealerInfo = null;
            }
            else if (DealerInfo == null || DealerInfo.APIkey != key)
            {
                // While the key stays the same the old record is kept, so a new secret alone loads
                // nothing; the comparison below then judges that secret against the record.
                DealerInfo = LoadDealer(key, secret);
            }
            // Confirmed only when a record was loaded and its APIsecret equals the stored secret.
            HasAPIcredsChecked = DealerInfo != null && DealerInfo.APIsecret == secret;

            using (TaskService ts = new TaskService())
            {
                TaskFolder folder = ts.GetFolder("\\RALLATO");
                // The pattern is not anchored, so any task whose name contains this text matches;
                // Count == 1 needs exactly one, so a second task named, say, "Auto Upload to
                // RALLATO 2" makes this false.
                HasTaskUpload = folder != null && folder.GetTasks(new Regex("Auto Upload to RALLATO".Replace(".", "\\."))).Count == 1;
            }
        }

        /// <summary>
        /// The dealer record for the key, read with the key and secret as credentials; null when
        /// there is none or the service refuses or can't be reached.
        /// </summary>
        private static EdgeDealer LoadDealer(string key, string secret)
        {
            try
            {
                // The dealer's API key and secret serve as the AWS access key pair, in the US East
                // 1 region.
                using (AmazonDynamoDBClient db = new AmazonDynamoDBClient(key, secret, RegionEndpoint.USEast1))
                {
                    DynamoDBContext dbContext = new DynamoDBContext(db);
                    // The record is looked up by the API key itself as its hash key.
                    return dbContext.Load<EdgeDealer>(key);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Reads the exporter's settings file.
        /// </summary>
        public static ExportSettings ReadConfigXML(string path)
        {
            // Throws when the file is missing or its XML has another shape; Detect relies on that
            // to set HasExportConfig to false.
            using (FileStream xml = File.OpenRead(path))
            {
                return (ExportSettings)new XmlSerializer(typeof(ExportSettings)).Deserialize(xml);
            }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("RALLATO/Edge Integration detection results");
            sb.AppendLine("The Edge folder: " + PathEdgeConfigDir + " (exporter found: " + HasTheEdge + ")");
            sb.AppendLine("Export configuration: " + PathEdgeExportConfigFile + " (valid: " + HasExportConfig + ")");
            sb.AppendLine("Export directory: " + ExportDir + " (exists: " + HasExportDir + ")");
            sb.AppendLine("API key: " + APIkey + " (credentials provided: " + HasAPIcreds + ", confirmed: " + HasAPIcredsChecked + ")");
            // HasMapping guards the Count, so a dealer with no mapping prints 0 instead of failing
            // on a null list.
            sb.AppendLine("DealerID: " + (DealerInfo == null ? "" : DealerInfo.DealerID.ToString()) + " (mapped stores: " + (HasMapping ? DealerInfo.StoreMapping.Count : 0) + ")");
            sb.AppendLine("Upload task set up: " + HasTaskUpload);
            sb.AppendLine("Machine: " + Environment.MachineName + ", " + Environment.OSVersion);
            return sb.ToString();
        }

        private static RegistryKey OpenSettings()
        {
            // The key is opened for writing even when it is only read, so ReadSetting needs the
            // same write access as WriteSetting.
            return Registry.LocalMachine.OpenSubKey(RallatoKey, true) ?? Registry.LocalMachine.CreateSubKey(RallatoKey);
        }

        private static string ReadSetting(string name)
        {
            using (RegistryKey key = OpenSettings())
            {
                // A value stored as another type, such as a DWORD, reads as null.
                return key.GetValue(name) as string;
            }
        }

        private static void WriteSetting(string name, string value)
        {
            using (RegistryKey key = OpenSettings())
            {
                // Null is stored as "" so that the value stays a string; the readers treat "" like
                // a missing value.
                key.SetValue(name, value ?? "");
            }
        }
    }

    /// <summary>
    /// The exporter's settings.xml: &lt;Settings&gt;&lt;OutputFolder&gt;folder&lt;/OutputFolder&gt;&lt;/Settings&gt;
    /// </summary>
    [XmlRoot("Settings")]
    public class ExportSettings
    {
        /// <summary>
        /// Holds the element's text as it is; Detect reads this and not OutputFolder, so a folder
        /// that is missing does not throw during detection.
        /// </summary>
        [XmlElement("OutputFolder")]
        public string OutputFolderSetting { get; set; }

        /// <summary>
        /// The folder the exporter writes to; throws when it is not set or does not exist.
        /// </summary>
        [XmlIgnore]
        public string OutputFolder
        {
            get
            {
                // Example: <OutputFolder>/no/such/folder</OutputFolder> deserializes, but reading
                // OutputFolder then throws.
                if (String.IsNullOrEmpty(OutputFolderSetting) || !Directory.Exists(OutputFolderSetting))
                {
                    throw new DirectoryNotFoundException("The export folder " + OutputFolderSetting + " does not exist");
                }
                return OutputFolderSetting;
            }
        }
    }
}
