/*
 * Sends dealer e-mails once per content signature, using a DynamoDB table as the record of what
 * was sent. Each DealerEMail holds its subject, body and sender in a MailMessage, keeps recipients
 * and errors in lists, and stores an uppercase hex MD5 of the fields chosen by DedupeOption as the
 * range key under DealerID. SendEMail recomputes that hash, loads any stored record with the same
 * key, refuses to resend while an unexpired sent copy exists, sends through SmtpClient, then
 * writes the sent time back through MarkSent. Every instance opens its own DynamoDB client in
 * Init, so each must be disposed.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Mail;
using NLog;
using System.Security.Cryptography;
using System.Configuration;
using Amazon.Runtime;
using Amazon.DynamoDBv2;
using Amazon.DynamoDBv2.DataModel;

namespace RALLATO.Edge.Model
{
    #region static functions
    /// <summary>
    /// Both settings are read on every call. An empty or absent value fails before any client is
    /// built, and since DealerEMail.Init calls this, constructing a DealerEMail throws
    /// InvalidOperationException when either key is missing.
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// pick up AWS credentials from App.Config
        /// </summary>
        /// <returns></returns>
        public static AWSCredentials GetAWScreds()
        {
            if (String.IsNullOrEmpty(ConfigurationManager.AppSettings["APIkey"]))
            {
                throw new InvalidOperationException("There must be an APIkey defined in the application configuration");
            }
            if (String.IsNullOrEmpty(ConfigurationManager.AppSettings["APIsecret"]))
            {
                throw new InvalidOperationException("There must be an APIsecret defined in the application configuration");
            }
            return (new BasicAWSCredentials(
              ConfigurationManager.AppSettings["APIkey"],
              ConfigurationManager.AppSettings["APIsecret"]));

        }
    }
    #endregion static functions

    #region class definitions
    /// <summary>
    /// Dealer-initiated e-mails - dealers can send e-mails themselves to associates or managers within their own account.
    /// </summary>
    [Serializable]
    [DynamoDBTable("DealerEMail")]
    public class DealerEMail : IDisposable
    {
        NLog.Logger l = LogManager.GetCurrentClassLogger();
        #region internal variables
        /// <summary>
        /// MM stores Subject, Body, From and IsBodyHtml behind the public properties. It is never
        /// sent itself; GetMessage copies its values into a fresh message.
        /// </summary>
        MailMessage MM = new MailMessage();
        AmazonDynamoDBClient db;
        DynamoDBContext ctx;
        StringBuilder sbBody;
        #region constructors
        /// <summary>
        /// With no arguments the e-mail starts as HTML, expiring 30 days from now, with
        /// DedupeOption at its default OnlyBody and MD5 unset until Body is set or SendEMail runs.
        /// </summary>
        public DealerEMail() { Init(); }
        /// <summary>
        /// Only Subject is passed through String.Format here, so braces in the subject must be
        /// escaped as {{ }} even when Params is empty. The body is filled later through Body or
        /// BodyAppend.
        /// </summary>
        public DealerEMail(Int32 DealerID, String ToName, String ToEmail, String Subject, params object[] Params)
        {
            Init();
            this.DealerID = DealerID;
            this.Subject = String.Format(Subject, Params);
            this.AddRecipient(ToName, ToEmail);
        }
        /// <summary>
        /// Takes the same data in a different order, but here Body, not Subject, is formatted with
        /// Params. Setting Body also computes MD5, using DedupeOption as it stands at that point.
        /// </summary>
        public DealerEMail(String Subject, String ToName, String ToEmail, int DealerID, String Body, params object[] Params)
        {
            Init();
            this.DealerID = DealerID;
            this.Subject = Subject;
            this.AddRecipient(ToName, ToEmail);
            this.Body = String.Format(Body, Params);
        }
        #endregion constructors
        public void AddRecipient(String ToName, String ToEMail)
        {
            var eachRecipient = new EMailTarget(ToName, ToEMail);
            if (!Recipients.Exists(r => String.Equals(r.EMail, eachRecipient.EMail, StringComparison.OrdinalIgnoreCase)))
            {
                Recipients.Add(eachRecipient);
            }
        }
        /// <summary>
        /// Init runs before any constructor assignment, so the constructors' values override these
        /// defaults.
        /// </summary>
        private void Init()
        {
            this.Recipients = new List<EMailTarget>();
            this.ErrorHistory = new List<ErrorDetails>();
            this.IsHTML = true;
            this.DTgenerated = DateTime.UtcNow;
            this.SetExpirationDays(30);
            sbBody = new StringBuilder();

            // The region is fixed to US East 1. The client and context live until Dispose.
            db = new AmazonDynamoDBClient(Common.GetAWScreds(), Amazon.RegionEndpoint.USEast1);
            ctx = new DynamoDBContext(db);
        }
        #endregion internal variables

        #region DynamoDB Primary Key
        /// <summary>
        /// DealerID and MD5 form the table key, so two e-mails for one dealer that hash the same
        /// share one record.
        /// </summary>
        [DynamoDBHashKey]
        public Int32 DealerID { get; set; }
        [DynamoDBRangeKey]
        public String MD5 { get; set; }
        #endregion DynamoDB Primary Key
        #region key properties of the e-mail
        public DateTime DTgenerated { get; set; }
        public DateTime? DTsent { get; set; }
        public DateTime? DTexpires { get; set; }
        #region DedupeOption
        /// <summary>
        /// Chooses which fields feed CalcMD5. The first value, OnlyBody, is the default when
        /// DedupeOption is never set.
        /// </summary>
        public enum DedupeBasedOn
        {
            OnlyBody,
            OnlySubject,
            SubjectBody,
            Recipients,
            RecipientsSubject,
            RecipientsSubjectBody
        }
        /// <summary>
        /// Changing this after Body is set does not update MD5 by itself; SendEMail recomputes it
        /// before the lookup.
        /// </summary>
        public DedupeBasedOn DedupeOption { get; set; }
        #endregion DedupeOption

        public String Body
        {
            get
            {
                // Text gathered by BodyAppend becomes the body only on the first read while
                // MM.Body is still empty. Once a body exists, later BodyAppend text is not shown.
                // Assigning through the setter also recomputes MD5.
                if (String.IsNullOrEmpty(MM.Body) && (sbBody.Length > 0))
                {
                    this.Body = sbBody.ToString();
                }
                return MM.Body;
            }
            set
            {
                MM.Body = value;
                // The hash uses the current DedupeOption, so it can change again at send time if
                // the option, subject or recipients change afterwards.
                CalcMD5(DedupeOption);
            }
        }
        public List<EMailTarget> Recipients { get; set; }
        public EMailTarget Sender
        {
            get { return MM.From == null ? null : new EMailTarget(MM.From.DisplayName, MM.From.Address); }
            // Setting null clears MM.From. The getter builds a new EMailTarget on each read, so
            // editing the returned object does not change the sender.
            set { MM.From = value == null ? null : value.MailAddress; }
        }
        public String Subject
        {
            get { return MM.Subject; }
            set { MM.Subject = value; }
        }
        public Boolean IsHTML
        {
            get { return MM.IsBodyHtml; }
            set { MM.IsBodyHtml = value; }
        }
        public List<ErrorDetails> ErrorHistory { get; set; }
        public void SendEMail()
        {
            // Recomputed here because Subject, Recipients or DedupeOption may have changed since
            // Body was last set, and the lookup below depends on the current key.
            CalcMD5(DedupeOption);
            var ExistingRecord = ctx.Load<DealerEMail>(DealerID, MD5);
            try
            {
                if (ExistingRecord != null)
                {
                    #region process existing e-mail entry
                    // Outcomes for a stored record: if it was sent and has not expired, or has no
                    // expiry, AlreadySentException is thrown. If it has expired, whether sent or
                    // not, it is deleted and this e-mail is sent as new. If it is unsent and
                    // unexpired, its stored content is copied over this one before sending.
                    if (ExistingRecord.DTsent.HasValue)
                    {
                        if (!ExistingRecord.DTexpires.HasValue
                            || (ExistingRecord.DTexpires.HasValue && (ExistingRecord.DTexpires.Value.ToUniversalTime() > DateTime.UtcNow)))
                        {
                            l.Warn("Already sent e-mail, skipping");

                            // Thrown inside the try, so the catch below rethrows it unchanged and
                            // finally still disposes the loaded record.
                            throw new AlreadySentException(ExistingRecord.DTsent.Value.ToUniversalTime());
                        }
                    }
                    if (ExistingRecord.DTexpires.HasValue
                        && (ExistingRecord.DTexpires.Value.ToUniversalTime() < DateTime.UtcNow))
                    {
                        ctx.Delete(ExistingRecord);
                        ExistingRecord.Dispose();
                        ExistingRecord = null;
                    }
                    else if (!ExistingRecord.DTsent.HasValue)
                    {
                        // The stored copy wins: its recipients, body, sender, subject, dates and
                        // error history replace what this instance held. DedupeOption is not
                        // copied.
                        this.Recipients = ExistingRecord.Recipients;
                        this.Body = ExistingRecord.Body;
                        this.Sender = ExistingRecord.Sender;
                        this.Subject = ExistingRecord.Subject;
                        this.IsHTML = ExistingRecord.IsHTML;
                        this.ErrorHistory = ExistingRecord.ErrorHistory;
                        this.DTexpires = ExistingRecord.DTexpires;
                        this.DTgenerated = ExistingRecord.DTgenerated;
                        this.DealerID = ExistingRecord.DealerID;

                    }
                    #endregion process existing e-mail entry
                }
                // GetMessage validates the e-mail before anything is sent. Its ErrorSendingEMail
                // is caught below and wrapped in a second ErrorSendingEMail.
                using (var MessageToSend = GetMessage())
                {
                    // No host or port is set here, so the SmtpClient takes them from the mail
                    // settings in configuration.
                    using (var smtpClient = new SmtpClient())
                    {
                        smtpClient.Send(MessageToSend);
                    }
                }

                if (Recipients.Count == 1)
                {
                    l.Info("Sent e-mail to: \"{0}\" <{1}>", Recipients[0].Name, Recipients[0].EMail);
                }
                else
                {
                    l.Info("Sent e-mail to {0} recipients", Recipients.Count);
                }
                // With no stored record, or after an expired one was deleted, this instance itself
                // is saved with DTsent. Otherwise the stored record gets DTsent and this
                // instance's MD5 and is saved.
                this.MarkSent(ExistingRecord);

            }
            catch (AlreadySentException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // The error is added only to this instance's in-memory history and nothing is
                // saved here; MarkFailed is the method that stores an error.
                this.ErrorHistory.Add(new ErrorDetails(ex));
                throw new ErrorSendingEMail(ex);
            }
            finally
            {
                // The stored copy opened its own DynamoDB client when it was loaded.
                if (ExistingRecord != null)
                {
                    ExistingRecord.Dispose();
                }
            }

        }
        /// <summary>
        /// Fields are joined in the order recipient addresses, subject, body, with no separator.
        /// Under SubjectBody, subject "ab" with body "c" hashes the same as subject "a" with body
        /// "bc".
        /// </summary>
        private void CalcMD5(DedupeBasedOn CalcOn)
        {
            var sb = new StringBuilder();
            Boolean UseSubject = false;
            Boolean UseBody = false;
            Boolean UseRecipients = false;

            switch (CalcOn)
            {
                case DedupeBasedOn.OnlySubject:
                    UseSubject = true;break;
                case DedupeBasedOn.OnlyBody:
                    UseBody = true;break;
                case DedupeBasedOn.SubjectBody:
                    UseSubject = true;
                    UseBody = true;
                    break;
                case DedupeBasedOn.Recipients:
                    UseRecipients = true;break;
                case DedupeBasedOn.RecipientsSubject:
                    UseRecipients = true;
                    UseSubject = true;
                    break;
                case DedupeBasedOn.RecipientsSubjectBody:
                    UseRecipients = true;
                    UseSubject = true;
                    UseBody = true;
                    break;
            }
            if (UseRecipients)
            {
                foreach (var er in Recipients)
                {
                    sb.Append(er.EMail);
                }
            }
            if (UseSubject)
            {
                sb.Append(this.Subject);
            }
            if (UseBody)
            {
                // Reading Body here may fill it from BodyAppend text, which re-enters CalcMD5 once
                // through the setter. The outer call then finishes, and its result is the one
                // kept.
                sb.Append(this.Body);
            }
            this.MD5 = CalculateMD5Hash(sb.ToString());
        }
        /// <summary>
        /// Always throws ErrorSendingEMail after saving, so callers should not expect it to return.
        /// A null record means this instance.
        /// </summary>
        public void MarkFailed(DealerEMail recordToUpdate, Exception ex)
        {
            if (recordToUpdate == null)
            {
                recordToUpdate = this;
            }
            recordToUpdate.ErrorHistory.Add(new ErrorDetails(ex));
            SaveRecord(recordToUpdate);
            throw new ErrorSendingEMail(ex);
        }
        public void MarkSent()
        {
            MarkSent(null);
        }
        public void MarkSent(DealerEMail recordToUpdate)
        {
            if (recordToUpdate == null)
            {
                recordToUpdate = this;
            }
            recordToUpdate.DTsent = DateTime.UtcNow;
            // Copying MD5 keeps the saved record's range key equal to this e-mail's current hash.
            recordToUpdate.MD5 = MD5;
            SaveRecord(recordToUpdate);
        }
        public void SaveRecord(DealerEMail recordToSave)
        {
            if (recordToSave == null)
            {
                recordToSave = this;
            }
            ctx.Save(recordToSave);
        }
        /// <summary>
        /// Text and Params go through AppendFormat, so literal braces must be doubled. Nothing
        /// reaches Body if Body is already non-empty.
        /// </summary>
        public void BodyAppend(String Text, params object[] Params)
        {
            sbBody.AppendFormat(Text, Params);
        }
        #endregion key properties of the e-mail
        /// <summary>
        /// Wraps a MailAddress so that the name and address are stored as plain strings. The
        /// parameterless constructor starts from a fixed address, so both setters always have a
        /// valid value to rebuild from.
        /// </summary>
        public class EMailTarget
        {
            MailAddress netMA;
            public EMailTarget()
            {
                netMA = new MailAddress("fake@fake.com");
            }
            public EMailTarget(string EMail)
            {
                netMA = new MailAddress(EMail);
            }
            public EMailTarget(string Name, String EMail)
            {
                netMA = new MailAddress(EMail, Name);
            }
            /// <summary>
            /// Each setter builds a new MailAddress from the other field's current value, so an
            /// invalid address throws and leaves the previous one in place.
            /// </summary>
            public String Name { get { return netMA.DisplayName; } set { netMA = new MailAddress(EMail, value); } }
            public String EMail { get { return netMA.Address; } set { netMA = new MailAddress(value, Name); } }
            /// <summary>
            /// Kept out of the table; only Name and EMail are stored.
            /// </summary>
            [DynamoDBIgnore]
            public MailAddress MailAddress { get { return netMA; } }
        }
        public class ErrorDetails
        {

            public ErrorDetails() { Init(); }
            public ErrorDetails(String ErrorMessage) { Init(); this.ErrorMessage = ErrorMessage; }
            /// <summary>
            /// Keeps only the exception's Message; the type and stack trace are dropped. DT is the
            /// UTC time of creation.
            /// </summary>
            public ErrorDetails(Exception Exception) { Init(); this.ErrorMessage = Exception.Message; }
            private void Init() { DT = DateTime.UtcNow; }
            public DateTime DT { get; set; }
            public String ErrorMessage { get; set; }
        }
        /// <summary>
        /// thrown when the exact same e-mail has already been sent to same recipients and is not expired
        /// </summary>
        public class AlreadySentException : Exception
        {
            public DateTime WhenSent { get; private set; }
            public TimeSpan ElapsedSinceSent
            {
                // SendEMail passes the stored time converted to UTC, so both sides of this
                // difference are UTC. A WhenSent in the future gives a negative span.
                get { return TimeSpan.FromTicks(DateTime.UtcNow.Ticks - this.WhenSent.Ticks); }
            }
            public AlreadySentException(DateTime DateSent) : base()
            {
                this.WhenSent = DateSent;
            }
        }
        public class ErrorSendingEMail : Exception
        {
            /// <summary>
            /// Carries an empty message; the cause is in InnerException.
            /// </summary>
            public ErrorSendingEMail(Exception ex) : base("", ex) { }
        }
        /// <summary>
        /// Counts from the current UTC time, not from DTgenerated. Zero or negative days make the
        /// record count as expired at a later SendEMail.
        /// </summary>
        public void SetExpirationDays(Int32 Days)
        {
            this.DTexpires = (DateTime.UtcNow.AddDays(Days));
        }
        #region utility functions
        /// <summary>
        /// The 16 bytes of the MD5 hash become 32 uppercase hex characters, each byte written as
        /// two digits by "X2", for example 0x0A as "0A".
        /// </summary>
        private String CalculateMD5Hash(string input)
        {
            // step 1, calculate MD5 hash from input
            MD5 md5 = System.Security.Cryptography.MD5.Create();
            byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(input);
            byte[] hash = md5.ComputeHash(inputBytes);

            // step 2, convert byte array to hex string
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString("X2"));
            }
            return sb.ToString();
        }
        public MailMessage GetMessage()
        {
            // Checks run in the order body, subject, recipients, sender, and the first failure
            // throws. Reading Body here can still fill it from BodyAppend text.
            if (String.IsNullOrEmpty(this.Body))
            {
                throw new ErrorSendingEMail(new Exception("The body of the message is empty"));
            }
            if (String.IsNullOrEmpty(this.Subject))
            {
                throw new ErrorSendingEMail(new Exception("The subject of the e-mail is empty"));
            }
            if (this.Recipients.Count == 0)
            {
                throw new ErrorSendingEMail(new Exception("There are no recipients defined for the message"));
            }
            // The message is built fresh on each call and the caller owns and disposes it; MM is
            // left untouched.
            MailMessage outgoingMessage = new MailMessage();
            // A new MailMessage has no From unless the mail settings in configuration supply one
            // (Mono's MailMessage leaves that to the caller); either source passes this check.
            var smtpSettings = ConfigurationManager.GetSection("system.net/mailSettings/smtp") as System.Net.Configuration.SmtpSection;
            if (outgoingMessage.From == null && smtpSettings != null && !String.IsNullOrEmpty(smtpSettings.From))
            {
                outgoingMessage.From = new MailAddress(smtpSettings.From);
            }
            if ((Sender == null) && (outgoingMessage.From == null))
            {
                throw new ErrorSendingEMail(new Exception("The sender of the message must be defined"));
            }
            foreach (var tt in this.Recipients)
            {
                outgoingMessage.To.Add(tt.MailAddress);
            }
            outgoingMessage.Subject = Subject;
            outgoingMessage.Body = Body;
            outgoingMessage.IsBodyHtml = IsHTML;
            // Sender overrides any configured default.
            if (Sender != null)
            {
                outgoingMessage.From = Sender.MailAddress;
            }
            return outgoingMessage;
        }
        #endregion utility functions

        /// <summary>
        /// Disposes the message holder, the DynamoDB context and the client, so the instance cannot
        /// load or save afterwards.
        /// </summary>
        public void Dispose()
        {
            MM.Dispose();
            ctx.Dispose();
            db.Dispose();
        }
    }
    #endregion class definitions
}
