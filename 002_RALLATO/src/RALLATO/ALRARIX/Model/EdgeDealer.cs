using Amazon;
using Amazon.DynamoDBv2;
using Amazon.DynamoDBv2.DataModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RALLATO.ALRARIX.Model
{
    /// <summary>
    /// Edge Dealer data model. Called EdgeAC in DB (Access Credentials)
    /// </summary>
    [Serializable()]
    [DynamoDBTableAttribute("EdgeAC")]
    public class EdgeDealer
    {
        /// <summary>
        /// C#/.Net Dealer info construtor
        /// </summary>
        public EdgeDealer()
        {
            // StoreMapping starts as an empty list, so callers can add to it without a null check.
            Init();
        }

        /// <summary>
        /// C#/.Net Dealer info construtor with default values from RALLATO Dealer ID
        /// </summary>
        public EdgeDealer(int dealerID)
        {
            // Shares Init with the parameterless constructor, so both ways of building a dealer
            // get the same defaults.
            Init();
            DealerID = dealerID;
        }

        private void Init()
        {
            StoreMapping = new List<StoreMap>();
        }


        /// <summary>
        /// AWS IAM user username
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// RALLATO DealerID from Dynamodb Dealer Access Credential Table
        /// </summary>        
        [DynamoDBGlobalSecondaryIndexHashKeyAttribute("DealerID-index")]
        public int DealerID { get; set; }

        /// <summary>
        /// Get or set the IAM user profile ARN
        /// </summary>
        public string UserARN { get; set; }

        /// <summary>
        /// Get or set the IAM user profile userID
        /// </summary>
        public string UserID { get; set; }

        /// <summary>
        /// Get or set the SQS queue URL this dealer should route SQS messages to
        /// </summary>
        public string SQSqueue { get; set; }

        /// <summary>
        /// Get or set the public dealer access API key
        /// </summary>
        [DynamoDBHashKeyAttribute]
        public string APIkey { get; set; }

        /// <summary>
        /// Get or set the private dealer access API secret key
        /// </summary>
        public string APIsecret { get; set; }

        /// <summary>
        /// Return true if this dealer has generated user creds
        /// </summary>
        public bool IsUserCreated()
        {
            // All three IAM fields must be non-null; an empty string still counts as set.
            return (UserName != null && UserID != null && UserARN != null);
        }

        /// <summary>
        /// Return true if the queue name has been set
        /// </summary>
        public bool IsQueueCreated()
        {
            // Only null counts as unset; an empty queue URL still returns true.
            return SQSqueue != null;
        }

        

        //Configuration Settings
        public string CustomerName { get; set; }
        public string CustomerEMail { get; set; }
        public string CustomerPhone { get; set; }
        public string CustomerMobile { get; set; }
        public bool NotifyMobile { get; set; }        
        public int ProcessCount { get; set; }
        public int ProcessItemCount { get; set; }
        public string RPprofileID { get; set; }
        public string RPref { get; set; }
        /// <summary>
        /// Nullable, so a time never recorded stays null instead of DateTime.MinValue.
        /// </summary>
        public DateTime? ProcessLastDataDT { get; set; }
        public DateTime? ProcessLastCheckDT { get; set; }

        public List<StoreMap> StoreMapping { get; set; }


        /// <summary>
        /// Uses the secret and token stored in the object to save object to the correct DB
        /// </summary>
        public async Task SaveToDynamo()
        {
            // The dealer's own key pair is used as client credentials, and the region is always US
            // East 1.
            using (AmazonDynamoDBClient db = new AmazonDynamoDBClient(APIkey, APIsecret, RegionEndpoint.USEast1))
            {
                //Create dynamo DB context for saving the dealer item
                DynamoDBContext dbContext = new DynamoDBContext(db);
                // APIkey is the table's hash key, so it must be set before saving; the save writes
                // the whole item under that key. It finishes off the caller's thread, so a caller
                // may block on the returned task (Main's refresh waits on it on the UI thread).
                await dbContext.SaveAsync(this).ConfigureAwait(false);
            }
        }


        /// <summary>
        /// Contains the mapping for a store
        /// </summary>
        [Serializable()]
        public class StoreMap
        {
            public StoreMap()
            {
                EmployeeMapping = new List<EmployeeMap>();
            }

            public string GetEmployeeMapJSON()
            {
                // Only the employee list is written, without the store IDs;
                // EmployeeMap.ListFromJSON reads this form back.
                return JsonConvert.SerializeObject(EmployeeMapping);
            }

            //Fields
            public List<EmployeeMap> EmployeeMapping { get; set; }
            public int EdgeStoreID { get; set; }
            public int TRAXshowroomID { get; set; }

            /// <summary>
            /// If EmployeeMapping is absent from the JSON, the empty list from the constructor is
            /// kept.
            /// </summary>
            public static StoreMap FromJSON(string JSON)
            {
                return JsonConvert.DeserializeObject<StoreMap>(JSON);
            }


            /// <summary>
            /// Employee map
            /// </summary>
            [Serializable()]
            public class EmployeeMap
            {
                public int EdgeAssociateID { get; set; }
                public string TRAXemployeeID { get; set; }
                public bool AutoAdd { get; set; }

                public static List<EmployeeMap> ListFromJSON(string JSON)
                {
                    return JsonConvert.DeserializeObject<List<EmployeeMap>>(JSON);
                }

                public static EmployeeMap FromJSON(string JSON)
                {
                    return JsonConvert.DeserializeObject<EmployeeMap>(JSON);
                }
            }
        }
    }
}
