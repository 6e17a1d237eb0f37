/*
 * A timer-driven job reads the last year of upload records from a Cosmos DB collection, counts
 * them per sender and inserts one row per sender into the Resources table of a SQL database.
 * UpdateDB runs the steps in order. CheckCosmoDbAsync builds the ReportDTO list, UpdateDB waits on
 * that result synchronously, and SaveDataToSQL writes it. A false result from the save becomes an
 * exception so the run is marked failed. Connection settings come from environment variables and
 * fall back to inline values when these are unset.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using Microsoft.Azure.WebJobs;
using Microsoft.Azure.Documents;
using Microsoft.Azure.Documents.Client;
using System;
using Microsoft.Azure.Documents.Linq;

using System.Threading.Tasks;
using SDBWebAPI.ModelsDTO;

namespace WJTest
{
    // To learn more about Microsoft Azure WebJobs SDK, please see https://go.microsoft.com/fwlink/?LinkID=320976
    public class Functions
    {
        /// <summary>
        /// The six-field CRON includes seconds, so it fires at second 0 of minute 11 of every hour,
        /// e.g. 10:11:00 and 11:11:00. RunOnStartup also runs it once when the host starts.
        /// </summary>
        public static void UpdateDB(
            [TimerTrigger("0 11 * * * *", RunOnStartup = true)] TimerInfo timerInfo,
            TextWriter log)
        {
            Check11();
            
            var resultTask = CheckCosmoDbAsync();
            // Reading Result blocks until the Cosmos work finishes, and an error there arrives as
            // an AggregateException before the save is attempted.
            var dbUpdateResult = SaveDataToSQL(resultTask.Result);
            if (!dbUpdateResult)
                throw new InvalidOperationException("Saving the reports to StoreDataBox failed.");
        }

        /// <summary>
        /// Returns false on any exception instead of throwing. Rows are inserted one command at a
        /// time with no transaction, so a failure partway leaves the earlier rows in the table. An
        /// empty list never opens the connection and returns true.
        /// </summary>
        private static bool SaveDataToSQL(IList<ReportDTO> reportList)
        {
            try
            {
                // Создаем соединение
                string connectionString = Environment.GetEnvironmentVariable("STOREDATABOX_CONNECTION") ?? "Server=tcp:sqlserver.example,1433;" +
                                              "Initial Catalog=StoreDataBox;" +
                                              "Persist Security Info=False;" +
                                              "User ID=<user-id>;" +
                                              "Password=<password>;" +
                                              "MultipleActiveResultSets=False;" +
                                              "Encrypt=True;" +
                                              "TrustServerCertificate=False;" +
                                              "Connection Timeout=30;";
                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    using (SqlCommand command = new SqlCommand())
                    {
                        foreach (var item in reportList)
                        {
                            command.CommandText = "INSERT INTO Resources(NumberOfFile, NumberOfWeek, UserId ) VALUES(@numOfFile, @numOfWeek, @userId)";
                            // The same command object is reused for every row, so the previous
                            // row's parameters are removed before the new values are added.
                            command.Parameters.Clear();
                            command.Parameters.AddWithValue("@numOfFile", item.NumOfFile);
                            command.Parameters.AddWithValue("@numOfWeek", item.NumOfWeek);
                            command.Parameters.AddWithValue("@userId", item.UserId);
                            command.Connection = connection;
                            // The connection opens on the first row and stays open for the rest of
                            // the loop.
                            if (connection.State != ConnectionState.Open)
                                connection.Open();
                            command.ExecuteNonQuery();
                        }
                        connection.Close();
                    }
                }

            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        private static bool Check11()
        {
            return true;
        }


        /// <summary>
        /// Makes sure the database and collection exist first, so a run against an empty account
        /// creates them instead of failing.
        /// </summary>
        private static async Task<IList<ReportDTO>> CheckCosmoDbAsync()
        {
            string _databaseName = "OrdersDB";
            string _orderCollectionName = "HardwareOrderCollection";
            string url = Environment.GetEnvironmentVariable("COSMOS_URL") ?? "https://cosmosdb.example:443/";
            string key = Environment.GetEnvironmentVariable("COSMOS_KEY") ?? "<cosmos-db-key>";


            using DocumentClient _cosmosConnection = new DocumentClient(new Uri(url), key);
            //если база не проинициалирована то создаем
            await _cosmosConnection.CreateDatabaseIfNotExistsAsync(new Database { Id = _databaseName });

            //если таблица не проинициалирована то создаем
            await _cosmosConnection.CreateDocumentCollectionIfNotExistsAsync(
                            UriFactory.CreateDatabaseUri(_databaseName),
                            new DocumentCollection { Id = _orderCollectionName });




            var collectionLink = UriFactory.CreateDocumentCollectionUri(_databaseName, _orderCollectionName);
            // A value of -1 lets the service choose the page size. The loop below keeps fetching
            // until HasMoreResults is false, so results holds every match.
            var options = new FeedOptions { MaxItemCount = -1 };

            var data = _cosmosConnection.CreateDocumentQuery<ResorceDTO>(collectionLink, options);

            // Keeps only documents whose SendedTime falls within one year before the current local
            // time.
            IDocumentQuery<ResorceDTO> query = data.Where(q => q.SendedTime > DateTime.Now.AddYears(-1))
                .AsDocumentQuery();

            List<ResorceDTO> results = new List<ResorceDTO>();

            while (query.HasMoreResults)
            {
                results.AddRange(await query.ExecuteNextAsync<ResorceDTO>());
            }

            // Counts documents per SenderId. For example, three records from sender 5 and one from
            // sender 8 give {5, 3} and {8, 1}. Senders with no records in the window get no group
            // and no report.
            var groups = results.GroupBy(
                    b => b.SenderId,
                    (senderId, group) => new
                    {
                        SenderId = senderId,
                        Count = group.Count()
                    })
                    .ToList();

            IList<ReportDTO> reportList = new List<ReportDTO>();

            foreach (var item in groups)
            {
                // NumOfWeek is the day of the year divided by 7 with integer division, so days 1–6
                // give 0, day 7 gives 1 and day 15 gives 2. Every report in one run gets the same
                // week number.
                var report = new ReportDTO
                {
                    NumOfFile = item.Count,
                    NumOfWeek = DateTime.Now.DayOfYear / 7,
                    UserId = item.SenderId
                };
                reportList.Add(report);
            }

            return reportList;
        }






    }
}
