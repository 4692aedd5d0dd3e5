/*
 * Tests cover sales parsing, dealer store mappings and dealer e-mail delivery. Sales lines are
 * split by comma and read by column indexes held in static fields on RPGrecord. That shared state
 * means each test sets the columns first. E-mail tests send through a local SMTP process and read
 * the stored record back from DynamoDB by dealer ID and MD5. The MD5 is what identifies a message
 * as already sent, expired or failed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Amazon;
using Amazon.DynamoDBv2;
using Amazon.DynamoDBv2.DataModel;
using RALLATO.ALRARIX.Model;
using RALLATO.Edge.Model;
using Xunit;

namespace RALLATO.Tests
{
    public class SalesRecordTests
    {
        /// <summary>
        /// Sets the static column indexes from a header. A name missing from the header gives -1,
        /// and these indexes apply to every line parsed later, in any test.
        /// </summary>
        static void Columns(string header)
        {
            string[] h = header.Split(',');
            RPGrecord.cDate = Array.IndexOf(h, "Date");
            RPGrecord.cStore = Array.IndexOf(h, "Store");
            RPGrecord.cAssociate = Array.IndexOf(h, "Associate");
            RPGrecord.cAmount = Array.IndexOf(h, "Amount");
            RPGrecord.cSaleNumber = Array.IndexOf(h, "SaleNumber");
            RPGrecord.cLineNumber = Array.IndexOf(h, "LineNumber");
            RPGrecord.cItemType = Array.IndexOf(h, "ItemType");
        }

        [Fact]
        public void RecordsAreReadByColumnPositionAndGroupedBySale()
        {
            Columns("SaleNumber,LineNumber,ItemType,Date,Store,Associate,Amount");
            RPGtransaction t = new RPGtransaction();
            // Numeric fields with padding spaces are still parsed, so " 00000" becomes associate 0
            // and "   289.99" becomes 289.99m.
            t.AddRPGrecord("000000448447, 1,S,09/15/2015, 1000, 12345,   289.99");
            t.AddRPGrecord("000000448447, 2,S,09/15/2015, 1000, 00000,    19.99");
            t.AddRPGrecord("000000448448, 1,R,09/15/2015, 1000, 12345,   -5.00");

            // Count is the number of distinct sales, two here, not the three lines added.
            Assert.Equal(2, t.Count);
            List<RPGrecord> sale = t["000000448447"];
            Assert.Equal(new[] { 1, 2 }, sale.ConvertAll(r => r.LineNumber));
            Assert.Equal(289.99m, sale[0].Amount);
            Assert.Equal(new DateTime(2015, 9, 15), sale[0].Date);
            Assert.Equal(1000, sale[0].Store);
            Assert.Equal(12345, sale[0].Associate);
            Assert.Equal(-5.00m, t["000000448448"][0].Amount);

            // GetSaleJSON returns the sale's lines as a JSON list, which Json.NET reads back in
            // line order.
            List<RPGrecord> back = Newtonsoft.Json.JsonConvert.DeserializeObject<List<RPGrecord>>(t.GetSaleJSON("000000448447"));
            Assert.Equal(19.99m, back[1].Amount);
            Assert.Equal("S", RPGrecord.FromJSON(sale[1].ToString()).ItemType);
        }

        [Fact]
        public void SaleNumbersGroupByTheirExactTextAndBadLinesThrow()
        {
            Columns("Date,Store,Associate,Amount,SaleNumber,LineNumber,ItemType");
            RPGtransaction t = new RPGtransaction();
            // The sale number is used as written. "  42" and "42" become two separate sales, even
            // though numeric fields are trimmed.
            t.AddRPGrecord("09/15/2015,1000,1,1.00,  42,1,S");
            t.AddRPGrecord("09/15/2015,1000,1,1.00,42,2,S");
            Assert.Equal(2, t.Count);

            Assert.Throws<FormatException>(() => t.AddRPGrecord("09/15/2015,1000,1,abc,42,3,S"));
            // A line with three fields has no value at the later column indexes, so indexing the
            // split array fails.
            Assert.Throws<IndexOutOfRangeException>(() => t.AddRPGrecord("09/15/2015,1000,1"));
            Assert.Throws<KeyNotFoundException>(() => t.GetSaleJSON("43"));
        }

        [Fact]
        public void StoreMappingRoundTripsAsJsonAndDeepCloneCopiesIt()
        {
            EdgeDealer dealer = new EdgeDealer(7);
            EdgeDealer.StoreMap store = new EdgeDealer.StoreMap { EdgeStoreID = 1000, TRAXshowroomID = 55 };
            // EmployeeMapping is usable on a new StoreMap without being assigned first.
            store.EmployeeMapping.Add(new EdgeDealer.StoreMap.EmployeeMap { EdgeAssociateID = 12345, TRAXemployeeID = "E-9" });
            dealer.StoreMapping.Add(store);

            List<EdgeDealer.StoreMap.EmployeeMap> employees = EdgeDealer.StoreMap.EmployeeMap.ListFromJSON(store.GetEmployeeMapJSON());
            Assert.Equal("E-9", Assert.Single(employees).TRAXemployeeID);
            // JSON that leaves out EmployeeMapping gives an empty list, not null.
            Assert.Empty(EdgeDealer.StoreMap.FromJSON("{\"EdgeStoreID\":3}").EmployeeMapping);

            EdgeDealer copy = dealer.DeepClone();
            // Changing the copy's nested employee must leave the original unchanged, which shows
            // the clone copied the nested lists too.
            copy.StoreMapping[0].EmployeeMapping[0].TRAXemployeeID = "changed";
            Assert.Equal(7, copy.DealerID);
            Assert.Equal("E-9", dealer.StoreMapping[0].EmployeeMapping[0].TRAXemployeeID);
        }
    }

    public class DealerEMailTests
    {
        /// <summary>
        /// The same body always produces the same MD5, so repeated calls with one body stand for
        /// the same e-mail. The second recipient repeats the first address in other letter case.
        /// </summary>
        static DealerEMail NewMail(string body)
        {
            DealerEMail mail = new DealerEMail(1001, "Pat Manager", "pat@demo-jewelers.example", "Sales report for {0}", "store 1000");
            mail.AddRecipient("Pat again", "PAT@demo-jewelers.example");
            mail.AddRecipient("Lee", "lee@demo-jewelers.example");
            mail.BodyAppend("<p>{0}</p>", body);
            return mail;
        }

        /// <summary>
        /// Loads the stored record by hash key 1001, the dealer ID used in NewMail, and by the
        /// message MD5 as range key.
        /// </summary>
        static DealerEMail Stored(string md5)
        {
            using (AmazonDynamoDBClient db = new AmazonDynamoDBClient(Common.GetAWScreds(), RegionEndpoint.USEast1))
            using (DynamoDBContext ctx = new DynamoDBContext(db))
            {
                return ctx.Load<DealerEMail>(1001, md5);
            }
        }

        [Fact]
        public void SendsOnceThenReportsAlreadySent()
        {
            string body = "Sent " + Guid.NewGuid();
            using (MailSink sink = new MailSink())
            {
                using (DealerEMail mail = NewMail(body))
                {
                    mail.SendEMail();
                    // Three addresses are given, one differing from the first only in case, and
                    // the message is expected to list two recipients.
                    Assert.Equal(2, mail.Recipients.Count);
                    string eml = sink.Single();
                    Assert.Contains(body, eml);
                    Assert.Contains("Sales report for store 1000", eml);
                    Assert.Contains("store@demo-jewelers.example", eml);
                    // Sending writes the record with a sent time, which is what later sends of the
                    // same MD5 check.
                    Assert.NotNull(Stored(mail.MD5).DTsent);
                }
                using (DealerEMail again = NewMail(body))
                {
                    Assert.Throws<DealerEMail.AlreadySentException>(() => again.SendEMail());
                }
                // Text that differs only in a non-ASCII character is another e-mail
                using (DealerEMail other = NewMail(body + " é"))
                using (DealerEMail accented = NewMail(body + " ü"))
                {
                    other.SendEMail();
                    accented.SendEMail();
                }
            }
        }

        [Fact]
        public void AnExpiredCopyIsSentAgainAndThenBlocksRepeats()
        {
            string body = "Expired " + Guid.NewGuid();
            using (MailSink sink = new MailSink())
            {
                using (DealerEMail mail = NewMail(body))
                {
                    // A negative expiry makes the stored copy expired at once, so the next
                    // identical e-mail may go out.
                    mail.SetExpirationDays(-1);
                    mail.SendEMail();
                }
                using (DealerEMail again = NewMail(body))
                {
                    again.SendEMail();
                    // The resend stores a future expiry, which is why the third identical e-mail
                    // is refused.
                    Assert.True(Stored(again.MD5).DTexpires > DateTime.UtcNow);
                }
                using (DealerEMail third = NewMail(body))
                {
                    Assert.Throws<DealerEMail.AlreadySentException>(() => third.SendEMail());
                }
            }
        }

        [Fact]
        public void FailedSendIsMarkedThenSentAgainWithItsHistory()
        {
            string body = "Retried " + Guid.NewGuid();
            string md5;
            using (DealerEMail mail = NewMail(body))
            {
                // No sink is running, so delivery fails and the error wraps the cause.
                DealerEMail.ErrorSendingEMail failed = Assert.Throws<DealerEMail.ErrorSendingEMail>(() => mail.SendEMail());
                // MarkFailed records the failure and then throws ErrorSendingEMail itself.
                Assert.Throws<DealerEMail.ErrorSendingEMail>(() => mail.MarkFailed(null, failed.InnerException));
                md5 = mail.MD5;
            }
            DealerEMail unsent = Stored(md5);
            Assert.Null(unsent.DTsent);
            Assert.NotEmpty(unsent.ErrorHistory);

            using (MailSink sink = new MailSink())
            using (DealerEMail retry = NewMail(body))
            {
                retry.SendEMail();
                Assert.Contains(body, sink.Single());
                DealerEMail sent = Stored(md5);
                Assert.NotNull(sent.DTsent);
                // A successful retry keeps the earlier error history as it was and adds no entry
                // of its own.
                Assert.Equal(unsent.ErrorHistory.Count, sent.ErrorHistory.Count);
                Assert.Equal(unsent.ErrorHistory[0].ErrorMessage, sent.ErrorHistory[0].ErrorMessage);
            }
        }

        [Fact]
        public void AnEMailWithoutBodyIsNotSent()
        {
            using (DealerEMail mail = new DealerEMail(1001, "Pat", "pat@demo-jewelers.example", "Empty"))
            {
                // GetMessage checks the body before anything is sent, and reports an empty body as
                // a wrapped error.
                DealerEMail.ErrorSendingEMail e = Assert.Throws<DealerEMail.ErrorSendingEMail>(() => mail.GetMessage());
                Assert.Equal("The body of the message is empty", e.InnerException.Message);
            }
        }

        /// <summary>
        /// The SMTP stand-in on the port the test configuration names, writing to a temp folder.
        /// </summary>
        sealed class MailSink : IDisposable
        {
            /// <summary>
            /// Each sink writes into its own new folder, so Single sees only the messages sent
            /// while this sink ran.
            /// </summary>
            readonly string folder = TestEnv.NewFolder("mail");
            readonly System.Diagnostics.Process sink;

            public MailSink()
            {
                var smtp = (System.Net.Configuration.SmtpSection)System.Configuration.ConfigurationManager.GetSection("system.net/mailSettings/smtp");
                sink = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("python3",
                    "\"" + Path.Combine(TestEnv.Repo, "stubs", "smtp", "sink.py") + "\" " + smtp.Network.Port + " \"" + folder + "\"")
                    { UseShellExecute = false, RedirectStandardOutput = true });
                // Waits for the process to print its first line, so no mail is sent before the
                // port is listening.
                sink.StandardOutput.ReadLine();
            }

            public string Single()
            {
                // Expects exactly one message file in the folder and returns its raw text.
                return File.ReadAllText(Assert.Single(Directory.GetFiles(folder)));
            }

            public void Dispose()
            {
                // The process is killed and waited for, so the port is free before the next sink
                // starts.
                sink.Kill();
                sink.WaitForExit();
            }
        }
    }
}
