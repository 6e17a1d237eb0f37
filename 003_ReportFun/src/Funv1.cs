using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Microsoft.Azure.WebJobs;
using Microsoft.Azure.WebJobs.Extensions.Http;
using Microsoft.Azure.WebJobs.Host;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Microsoft.Extensions.Logging;
using Microsoft.Azure.Documents;
using Microsoft.Azure.Documents.Client;


namespace ReportFun
{
    public static class Funv1
    {
        /// <summary>
        /// With Route null, this name also forms the HTTP path, so renaming it changes the URL
        /// callers use.
        /// </summary>
        [FunctionName("Funv1")]
        public static int Run([HttpTrigger(Microsoft.Azure.WebJobs.Extensions.Http.AuthorizationLevel.Anonymous, "get", "post", Route = null)]HttpRequest req, ILogger log)
        {
            // parsing the id into an int for the query.
            int id =  int.Parse(req.Query["id"]);
            string Uri = Environment.GetEnvironmentVariable("COSMOS_URL") ?? "https://cosmos-account.example:443/";
            string Key = Environment.GetEnvironmentVariable("COSMOS_KEY") ?? "<cosmos-db-key>";
            string DatabaseName = "SorageDataHistory";
            string CollectionName = "UploadedFile";
            // A missing or non-numeric id makes int.Parse throw before this query runs.
            List<ResorceDTO> resorces = QueryAllDocument(Uri, Key, DatabaseName, CollectionName, id);
            
            // if resorces is null return 0 else return count.
            return resorces == null ? 0 : resorces.Count();
        }

        /// <summary>
        /// Queries all and returns paramterized on the id and handles quering back 30 days.
        /// </summary>
        /// <param name="Uri">URI of CosmosDB</param>
        /// <param name="Key">Key of CosmosDB</param>
        /// <param name="DatabaseName">Name of database in CosmosDB</param>
        /// <param name="CollectionName">Name of collection in CosmosDB</param>
        /// <param name="id">id of the user.</param>
        /// <returns>Returns a list of ResorceDTO, empty if none exist.</returns>
        public static List<ResorceDTO> QueryAllDocument(string Uri, string Key, string DatabaseName, string CollectionName, int id)
        {
            // The filter does not name a single partition, so the query must be allowed to span
            // partitions.
            FeedOptions queryOptions = new FeedOptions { EnableCrossPartitionQuery = true };
            using DocumentClient client = 
                new DocumentClient(new Uri(Uri), Key, new ConnectionPolicy { EnableEndpointDiscovery = false });

            // Keeps only documents whose SendedTime is strictly later than the current local time
            // minus 30 days. For example, a query run on the 31st at noon counts uploads after
            // noon on the 1st.
            List<ResorceDTO>   FilteredList = 
                client.CreateDocumentQuery<ResorceDTO>(
                            UriFactory.CreateDocumentCollectionUri(DatabaseName, CollectionName), queryOptions)
                      .Where(s => s.SenderId == id && s.SendedTime > DateTime.Now.AddDays(-30)).ToList();

            return FilteredList;
        }
        
    }
    /// <summary>
    /// Property names map to stored document fields through JSON serialization, so renaming one
    /// changes the field the query filters on.
    /// </summary>
    public class ResorceDTO
    {

        public string Id { get; set; }
        public int  SenderId { get; set; }

        public string FileName { get; set; }

        public DateTime SendedTime { get; set; }

    }
}
