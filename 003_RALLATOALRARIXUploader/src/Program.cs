/*
 * Checks that the uploader is configured, then sends sales rows from CSV files in the export
 * directory to an Amazon SQS queue, runs an external exporter, and sends the CSVs again. Main
 * stops early with NotConfiguredException unless all four detector flags are set. ProcessCSVfiles
 * reads each file's header into static column indexes on RPGrecord, builds an RPGtransaction from
 * the lines, sends one message per sale number, and deletes the file. Outcomes map to exit codes
 * through AllDone: 0 for success, 1 for a bad CSV, 2 for missing configuration and 3 for any other
 * exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using RALLATO.ALRARIX.Model;

namespace RALLATO.ALRARIX.Uploader {
    class Program {

        /// <summary>
        /// Shared by every method here; it supplies the flags, exporter path, credentials, export
        /// directory and queue URL read below.
        /// </summary>
        private static RALLATO.ALRARIX.Detect.Detector configDetection = new RALLATO.ALRARIX.Detect.Detector(true);

        private static NLog.Logger l = NLog.LogManager.GetCurrentClassLogger();

        static void Main(string[] args) {

            System.Console.Title = "RALLATO.Edge.Uploader";

            try {
                // Verify configuration
                if (!configDetection.HasTheEdge) {
                    throw new NotConfiguredException("The Edge not found");
                }
                if (!configDetection.HasAPIcreds) {
                    throw new NotConfiguredException("API Credentials");
                }
                if (!configDetection.HasExportDir) {
                    throw new NotConfiguredException("Edge Export Export Directory");
                }
                if (!configDetection.HasExportConfig) {
                    throw new NotConfiguredException("Export Configuration");
                }

                // The first pass sends any CSVs already in the directory, and the second sends
                // what the exporter just wrote. Processed files are deleted, so the second pass
                // sees only new output plus any file whose delete failed.
                ProcessCSVfiles().GetAwaiter().GetResult();
                RunExporter();
                ProcessCSVfiles().GetAwaiter().GetResult();
                AllDone(0);
                
            } catch (InvalidCSVException ice) {
                // This handler ends the whole run on the first bad file, so later files wait for
                // the next run. The bad file is not deleted, because the throw happens before the
                // delete step.
                l.Fatal("INVALID CSV FILE: {0}", ice.InvalidFile);
                System.Console.ForegroundColor = ConsoleColor.White;
                System.Console.WriteLine("File did not contain the following expected columns:");
                System.Console.WriteLine();
                System.Console.WriteLine("  - Date");
                System.Console.WriteLine("  - Store");
                System.Console.WriteLine("  - Associate");
                System.Console.WriteLine("  - Amount");
                System.Console.WriteLine("  - SaleNumber");
                System.Console.WriteLine("  - LineNumber");
                System.Console.WriteLine("  - ItemType");
                AllDone(1);

            } catch (NotConfiguredException nce) {
                l.Warn("CONFIGURATION REQUIRED: {0}", nce.MissingConfiguration);
                System.Console.ForegroundColor = ConsoleColor.White;
                System.Console.WriteLine("This application requires configuration before it can be used, please run the RALLATO.Edge.Config application.");
                AllDone(2);
            } catch (Exception ex) {
                // This handler also catches the non-OK SQS status thrown during upload, and only
                // the message text is logged.
                l.Error("ERROR: {0}", ex.Message);
                AllDone(3);
            }
        }

        private static void RunExporter() {
            l.Info("Running Edge/RALLATO Exporter");
            // WaitForExit blocks until the exporter ends, which makes sure its CSVs exist before
            // the second pass lists the directory.
            System.Diagnostics.Process.Start(configDetection.PathEdgeRallatoExportExe, "-silent").WaitForExit();
            l.Info("Edge/RALLATO Exporter Complete");
        }

        async private static Task ProcessCSVfiles() {
            long startTicks = DateTime.Now.Ticks;

            int totalRecords = 0;

            List<Amazon.SQS.Model.SendMessageResponse> sentMessages = new List<Amazon.SQS.Model.SendMessageResponse>();

            // One client, built from the detector's key and secret for the US East 1 region,
            // serves every file in this pass and is disposed when the pass ends.
            using (Amazon.SQS.AmazonSQSClient sqs = new Amazon.SQS.AmazonSQSClient(configDetection.APIkey, configDetection.APIsecret, Amazon.RegionEndpoint.USEast1)) {
                
                foreach (string CSVfile in Directory.EnumerateFiles(configDetection.ExportDir, "*.csv", SearchOption.TopDirectoryOnly)) {
                    long fileStartTicks = DateTime.Now.Ticks;

                    int filerecords = 0;

                    l.Info("Processing {0}", CSVfile);

                    // A new Guid goes into this static field before the file's records are built,
                    // so each file gets its own value.
                    RPGtransaction.cTransferGuid = Guid.NewGuid();
                    
                    using (StreamReader curCSV = new System.IO.StreamReader(CSVfile)) {
                        // verify columns; an empty file holds no sales, so it has none to verify
                        // and is deleted below like a sent one.
                        bool emptyFile = curCSV.EndOfStream;
                        // The header is split on both commas and spaces with empty entries
                        // dropped, so "Date, Store" gives ["Date","Store"]. An empty file reads
                        // null and becomes an empty array.
                        String[] header = (curCSV.ReadLine() ?? "").Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        try {
                            // IndexOf returns -1 for a missing name. The indexes live in static
                            // fields and are replaced when the next file is read. The catch below
                            // rewraps any failure, including the throw inside the try, as
                            // InvalidCSVException.
                            RPGrecord.cDate = Array.IndexOf(header, "Date");
                            RPGrecord.cStore = Array.IndexOf(header, "Store");
                            RPGrecord.cAssociate = Array.IndexOf(header, "Associate");
                            RPGrecord.cAmount = Array.IndexOf(header, "Amount");
                            RPGrecord.cSaleNumber = Array.IndexOf(header, "SaleNumber");
                            RPGrecord.cLineNumber = Array.IndexOf(header, "LineNumber");
                            RPGrecord.cItemType = Array.IndexOf(header, "ItemType");
                            if (!emptyFile && (RPGrecord.cDate < 0 || RPGrecord.cStore < 0 || RPGrecord.cAssociate < 0 || RPGrecord.cAmount < 0
                                || RPGrecord.cSaleNumber < 0 || RPGrecord.cLineNumber < 0 || RPGrecord.cItemType < 0)) {
                                throw new InvalidCSVException(CSVfile);
                            }
                        } catch {
                            throw new InvalidCSVException(CSVfile);
                        }

                        // The current cursor row is saved so each progress line overwrites the
                        // last instead of scrolling.
                        int curPos = System.Console.CursorTop;

                        RPGtransaction RPGtrans = new RPGtransaction();

                        // Each line is counted before it is parsed. A line that AddRPGrecord
                        // rejects is still counted, is only logged, and does not stop the rest of
                        // the file.
                        while (!curCSV.EndOfStream) {
                            try {
                                filerecords++;
                                totalRecords++;
                                
                                System.Console.SetCursorPosition(0, curPos);
                                System.Console.WriteLine("{0:#,##0} record{1}", filerecords, filerecords == 1 ? "" : "s");
                                RPGtrans.AddRPGrecord(curCSV.ReadLine());
                            } catch (Exception ex) {
                                l.Error(ex);
                            }                            
                        }

                        // Upload Sales
                        int uploadCount = 0;
                        l.Info("Uploading {0:#,##0} transaction{1}", RPGtrans.Count, RPGtrans.Count == 1 ? "" : "s");
                        curPos = System.Console.CursorTop;
                        // Messages are sent one at a time, one per sale number. A non-OK status
                        // throws out of the pass and leaves the file in place, so a later run
                        // reads it again, including sales already queued.
                        foreach (string saleNumber in RPGtrans.Keys) {
                            var sendMessageResponse = await sqs.SendMessageAsync(configDetection.QueueURL, RPGtrans.GetSaleJSON(saleNumber));
                            if (sendMessageResponse.HttpStatusCode != HttpStatusCode.OK) {
                                throw new Exception("Non-OK sending record to SQS");
                            } else {
                                l.Trace("Queued: {0}", sendMessageResponse.MessageId);
                            }

                            uploadCount++;
                            System.Console.SetCursorPosition(0, curPos);
                            // The trailing spaces clear leftover characters when the "remain"
                            // number gets shorter.
                            System.Console.WriteLine("{0:#,##0} uploaded ({1:#,##0} remain)   ", uploadCount, RPGtrans.Count - uploadCount);
                        }
                    }
                    // Deleting after the using block means the reader has already released the
                    // file. A failed delete is only logged, and the file is seen again by the next
                    // pass.
                    try {
                        File.Delete(CSVfile);
                        l.Trace("Deleted {0}", CSVfile);
                    } catch (Exception ex) {
                        l.Error(ex, "Unable to delete {0}", CSVfile);
                    }
                    l.Info("{0} took {1}", CSVfile, ElapsedTimeString(fileStartTicks));
                }
            }
            l.Info("All files took {0}", ElapsedTimeString(startTicks));
        }

        /// <summary>
        /// Leaves out zero parts and ignores whole days. For example, 3725 seconds gives "1 hour, 2
        /// minutes, 5 seconds", and anything under one second gives an empty string.
        /// </summary>
        private static string ElapsedTimeString(long StartTicks) {
            TimeSpan ts = TimeSpan.FromTicks(DateTime.Now.Ticks - StartTicks);
            StringBuilder sb = new StringBuilder();
            if (ts.Hours > 0) {
                sb.AppendFormat("{0:#,##0} hour{1}", ts.Hours, ts.Hours == 1 ? "" : "s");
            }
            if (ts.Minutes > 0) {
                sb.AppendFormat("{0}{1:#,##0} minute{2}", sb.Length > 0 ? ", " : "", ts.Minutes, ts.Minutes == 1 ? "" : "s");
            }
            if (ts.Seconds > 0) {
                sb.AppendFormat("{0}{1:#,##0} second{2}", sb.Length > 0 ? ", " : "", ts.Seconds, ts.Seconds == 1 ? "" : "s");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Resets the colour set by the error handlers and then ends the process with the given
        /// code.
        /// </summary>
        private static void AllDone(int ExitCode) {
            System.Console.ResetColor();
            Environment.Exit(ExitCode);
        }

        /// <summary>
        /// Does the same credential check as Main and builds basic AWS credentials from the
        /// detector's key and secret.
        /// </summary>
        static Amazon.Runtime.AWSCredentials GetCreds() {
            if (!configDetection.HasAPIcreds) {
                throw new NotConfiguredException("API Credentials");
            } else {
                return new Amazon.Runtime.BasicAWSCredentials(configDetection.APIkey, configDetection.APIsecret);
            }
        }
    }

    /// <summary>
    /// Holds the path of the rejected file, which Main logs before listing the seven required
    /// columns.
    /// </summary>
    class InvalidCSVException : Exception {
        public String InvalidFile { get; private set; }
        public InvalidCSVException(String FileName) {
            this.InvalidFile = FileName;
        }
    }

    /// <summary>
    /// Holds the name of the missing setting, which Main logs before exiting with code 2.
    /// </summary>
    class NotConfiguredException : Exception {
        public String MissingConfiguration { get; private set; }
        public NotConfiguredException(String missingConfiguration) {
            this.MissingConfiguration = missingConfiguration;
        }
    }
}
