using System;
using System.Net;
using System.Net.Http;
using Xunit;

namespace JobTests
{
    public class ReportFunTests
    {
        [Fact]
        public void Funv1_counts_the_senders_documents_of_the_last_30_days()
        {
            using var cosmosDb = Started.CosmosDb();
            // Sender 7's documents aged 1 and 29 days fall inside the window and the 31-day one
            // does not, so the count for 7 is 2; sender 8 has one.
            Started.Seed(cosmosDb, "SorageDataHistory", "UploadedFile",
                new { id = "1", SenderId = 7, FileName = "a", SendedTime = DateTime.Now.AddDays(-1) },
                new { id = "2", SenderId = 7, FileName = "b", SendedTime = DateTime.Now.AddDays(-29) },
                new { id = "3", SenderId = 7, FileName = "c", SendedTime = DateTime.Now.AddDays(-31) },
                new { id = "4", SenderId = 8, FileName = "d", SendedTime = DateTime.Now.AddDays(-1) });
            using var host = Started.Server("dotnet", Started.Built("stubs/FunctionsHost", "FunctionsHost.dll") + " --urls http://127.0.0.1:PORT", ("COSMOS_URL", cosmosDb.Url), ("COSMOS_KEY", "a2V5"));
            using var http = new HttpClient { BaseAddress = new Uri(host.Url) };

            Assert.Equal("2", http.GetStringAsync("api/Funv1?id=7").Result);
            // The same count is answered to a POST with no body as to a GET.
            Assert.Equal("1", http.PostAsync("api/Funv1?id=8", null).Result.Content.ReadAsStringAsync().Result);
            // An id that is not a number makes the function answer status 500 instead of a count.
            Assert.Equal(HttpStatusCode.InternalServerError, http.GetAsync("api/Funv1?id=x").Result.StatusCode);
        }
    }
}
