using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Amazon.SQS;
using Amazon.SQS.Model;
using Newtonsoft.Json;
using RALLATO.ALRARIX.Detect;
using RALLATO.ALRARIX.Model;
using Xunit;

namespace RALLATO.Tests
{
    public class UploaderTests
    {
        static readonly string Uploader = Path.Combine(TestEnv.Bin, "RALLATO.Edge.Uploader.exe");

        /// <summary>
        /// xUnit creates a new instance for each test, so every test starts with no registry keys
        /// or scheduled tasks left by another.
        /// </summary>
        public UploaderTests()
        {
            TestEnv.Reset();
        }

        [Fact]
        public void SendsEachSaleAsOneMessageAndDeletesTheFiles()
        {
            TestEnv.InstallEdge(true);
            EdgeDealer dealer = TestEnv.NewDealer();
            Detector d = new Detector(true);
            d.SetAPIcreds(dealer.APIkey, dealer.APIsecret);
            // Sale 448447 has two lines, one of them with associate 00000, and sale 448448 has one
            // line.
            File.WriteAllLines(Path.Combine(d.ExportDir, "day1.csv"), new[] {
                "Date,Store,Associate,Amount,SaleNumber,LineNumber,ItemType",
                "09/15/2015,1000,12345,   289.99,000000448447,1,S",
                "09/15/2015,1000,00000,    19.99,000000448447,2,S",
                "09/15/2015,1000,12345,    50.00,000000448448,1,S" });
            // The same fields in another order, with spaces after the commas, holding one return
            // line with a negative amount.
            File.WriteAllLines(Path.Combine(d.ExportDir, "day2.csv"), new[] {
                "ItemType, SaleNumber, LineNumber, Amount, Associate, Store, Date",
                "R,000000448450,1,-19.99,22222,1001,09/16/2015" });
            // An empty file, which is also expected to be deleted.
            File.WriteAllText(Path.Combine(d.ExportDir, "day0.csv"), "");

            Assert.Equal(0, TestEnv.RunExe(Uploader, ""));

            Assert.Empty(Directory.GetFiles(d.ExportDir));
            List<List<RPGrecord>> sales = new List<List<RPGrecord>>();
            using (AmazonSQSClient sqs = new AmazonSQSClient(dealer.APIkey, dealer.APIsecret, Amazon.RegionEndpoint.USEast1))
            {
                ReceiveMessageResponse received;
                // Receives messages in batches of up to ten until a receive returns none, deleting
                // each message so that it is not delivered again.
                do
                {
                    received = sqs.ReceiveMessageAsync(new ReceiveMessageRequest(dealer.SQSqueue) { MaxNumberOfMessages = 10 }).Result;
                    foreach (Message m in received.Messages ?? new List<Message>())
                    {
                        sales.Add(JsonConvert.DeserializeObject<List<RPGrecord>>(m.Body));
                        sqs.DeleteMessageAsync(dealer.SQSqueue, m.ReceiptHandle).Wait();
                    }
                } while (received.Messages != null && received.Messages.Count > 0);
            }
            // Each message holds the lines of one sale, so the results read 448447:2, 448448:1 and
            // 448450:1; sorting removes any dependence on delivery order.
            Assert.Equal(new[] { "000000448447:2", "000000448448:1", "000000448450:1" },
                         sales.Select(s => s[0].SaleNumber + ":" + s.Count).OrderBy(s => s));
            Assert.Equal(-19.99m, sales.Single(s => s[0].SaleNumber == "000000448450")[0].Amount);
        }

        [Fact]
        public void ExitCodesTellWhatStoppedIt()
        {
            Assert.Equal(2, TestEnv.RunExe(Uploader, ""));

            TestEnv.InstallEdge(true);
            EdgeDealer dealer = TestEnv.NewDealer();
            Detector d = new Detector(true);
            // The result is still 2, because no API credentials have been set yet.
            Assert.Equal(2, TestEnv.RunExe(Uploader, ""));

            d.SetAPIcreds(dealer.APIkey, dealer.APIsecret);
            string bad = Path.Combine(d.ExportDir, "bad.csv");
            // The header has no ItemType column, so the run ends with 1 and leaves the file in
            // place.
            File.WriteAllLines(bad, new[] { "Date,Store,Associate,Amount,SaleNumber,LineNumber", "09/15/2015,1000,1,1.00,7,1" });
            Assert.Equal(1, TestEnv.RunExe(Uploader, ""));
            Assert.True(File.Exists(bad));

            // The bad file is removed so that only the unknown key stops the next run.
            File.Delete(bad);
            d.SetAPIcreds("NOSUCHKEY", dealer.APIsecret);
            File.WriteAllLines(Path.Combine(d.ExportDir, "sale.csv"), new[] { "Date,Store,Associate,Amount,SaleNumber,LineNumber,ItemType", "09/15/2015,1000,1,1.00,7,1,S" });
            Assert.Equal(3, TestEnv.RunExe(Uploader, ""));
        }
    }
}
