using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace RALLATO.ALRARIX.Model
{
    /// <summary>
    /// contains one sales transaction
    /// </summary>
    public class RPGrecord
    {
        #region definition of the CSV file
        // 09/15/2015,1000,12345,                                      000000448447,S,   289.99
        // 09/15/2015,1000,00000,COMPUTERS  AND PERIPHERAL EQUIPMENT,  000000448447,S,    19.99
        public static int cDate { get; set; }
        /// <summary>
        /// Zero-based field positions into the comma-split line; all start at zero until the caller
        /// assigns them, so they must be set before FromString is used.
        /// </summary>
        public static int cStore { get; set; }
        public static int cAssociate { get; set; }
        public static int cSaleNumber { get; set; }
        public static int cItemType { get; set; }
        public static int cAmount { get; set; }
        public static int cLineNumber { get; set; }
        #endregion definition of the CSV file

        public DateTime Date { get; set; }
        public Int32 Store { get; set; }
        public Int32 Associate { get; set; }
        public Decimal Amount { get; set; }
        public String SaleNumber { get; set; }
        public String ItemType { get; set; }
        public Int32 LineNumber { get; set; }

        public override string ToString()
        {
            return
                Newtonsoft.Json.JsonConvert.SerializeObject(
                    this,
                    Formatting.Indented );
        }
        /// <summary>
        /// inputstring is a comma-delimited string with following fields:
        /// </summary>
        public static RPGrecord FromString(String InputString)
        {
            // Split is on every comma, so a field value holding a comma shifts all later
            // positions; the numeric fields are trimmed before parsing, the text fields keep their
            // padding.
            // Any missing field or unparsable number throws; nothing is caught, so one bad
            // line stops the caller.
            var l = InputString.Split(',');
            // 09/15/2015,1000,12345,                                      000000448447,S,   289.99;
            // 09/15/2015,1000,00000,COMPUTERS  AND PERIPHERAL EQUIPMENT,  000000448447,S,    19.99;
            return new RPGrecord()
            {
                Date = DateTime.Parse(l[cDate].Trim()),
                Store = Int32.Parse(l[cStore].Trim()),
                Associate = Int32.Parse(l[cAssociate].Trim()),
                Amount = Decimal.Parse(l[cAmount].Trim()),
                SaleNumber=l[cSaleNumber],
                ItemType = l[cItemType],
                LineNumber = Int32.Parse(l[cLineNumber])

            };
        }
        public static RPGrecord FromJSON(String JSON)
        {
            // Returns null when the JSON text is the literal null.
            return JsonConvert.DeserializeObject<RPGrecord>(JSON);
        }
    }
    /// <summary>
    /// one transfer, identified by Guid, can potentially hold multiple sales transactions, identified by salenumber
    /// </summary>
    public class RPGtransaction : Dictionary<String, List<RPGrecord>>
    {
        public String CSVfile { get; set; }
        /// <summary>
        /// Static, so the value is shared by every transaction in the process rather than kept per
        /// file.
        /// </summary>
        public static Guid cTransferGuid { get; set; }
        /// <summary>
        /// ResultsProcessingGateway work needs to create one transaction per input file
        /// this method is used to add a new line to the collection in that transaction
        /// </summary>
        /// <param name="InputString"></param>
        public void AddRPGrecord(String InputString)
        {
            AddRPGrecord(RPGrecord.FromString(InputString));
        }
        public void AddRPGrecord(RPGrecord InputRecord)
        {
            // Records are grouped by the untrimmed SaleNumber text, so padding differences give
            // separate groups; line order within a sale follows the order of the calls.
            if (this.ContainsKey(InputRecord.SaleNumber))
            {
                this[InputRecord.SaleNumber].Add(InputRecord);
            }
            else
            {
                this.Add(
                    InputRecord.SaleNumber,
                    new List<RPGrecord>() { InputRecord });
            }
        }
        public String GetSaleJSON(String TransactionKey)
        {
            // Throws KeyNotFoundException when no sale with that key has been added.
            return (Newtonsoft.Json.JsonConvert.SerializeObject(this[TransactionKey]));
        }
        public RPGtransaction() : base()
        {
        }
    }
}
