using System;
using System.IO;
using Xunit;

namespace JobTests
{
    /// <summary>
    /// The two WebJobs, each started as its own program against the SQL Server stand-in (and the Cosmos DB one),
    /// where the timer runs UpdateDB once at start.
    /// </summary>
    public class WebJobTests
    {
        private readonly string folder = Directory.CreateTempSubdirectory().FullName;

        private string Connection(Started sql, string database) =>
            $"Server=tcp:127.0.0.1,{sql.Port};Initial Catalog={database};User ID=u;Password=p;Encrypt=False;Connection Timeout=5";

        private string CreateResources(string database, string part)
        {
            var file = Path.Combine(folder, database + ".db");
            Started.Sql(file, File.ReadAllText(Path.Combine(Started.Root, part, "Resources.sql")));
            return file;
        }

        [Fact]
        public void GenerateReport_inserts_its_row_at_start()
        {
            var file = CreateResources("ReportsDb", "002_GenerateReport/src");
            using var sql = Started.SqlServer(folder);

            // Leaving the using block kills the job as soon as its row is seen, or after the 60
            // second wait.
            using (new Started("dotnet", Started.Built("002_GenerateReport/src", "GenerateReport.dll"), ("HOME", folder), ("REPORTSDB_CONNECTION", Connection(sql, "ReportsDb"))))
            {
                Started.WaitUntil(() => Started.Sql(file, "SELECT * FROM Resources").Count > 0);
            }

            // The job is expected to store one row with 3 files, week 10 and user 3.
            Assert.Equal(new[] { "3|10|3" }, Started.Sql(file, "SELECT NumberOfFile, NumberOfWeek, UserId FROM Resources"));
        }

        [Fact]
        public void Without_their_table_both_jobs_store_nothing_and_fail_the_run()
        {
            // No Resources.sql is run here, so both catalogs start without any table.
            using var sql = Started.SqlServer(folder);
            using var cosmosDb = Started.CosmosDb();
            Started.Seed(cosmosDb, "OrdersDB", "HardwareOrderCollection", new { id = "1", SenderId = 7, FileName = "a", SendedTime = DateTime.Now });
            // These variables are set in the test process because UpdateDB is called in-process
            // with null arguments instead of as a started program.
            Environment.SetEnvironmentVariable("REPORTSDB_CONNECTION", Connection(sql, "ReportsDb"));
            Environment.SetEnvironmentVariable("STOREDATABOX_CONNECTION", Connection(sql, "StoreDataBox"));
            Environment.SetEnvironmentVariable("COSMOS_URL", cosmosDb.Url);
            Environment.SetEnvironmentVariable("COSMOS_KEY", "a2V5");

            Assert.Throws<InvalidOperationException>(() => GenerateReport.Functions.UpdateDB(null, null));
            Assert.Throws<InvalidOperationException>(() => WJTest.Functions.UpdateDB(null, null));

            // An empty sqlite_master shows the failed runs created no table and stored nothing.
            Assert.Empty(Started.Sql(Path.Combine(folder, "ReportsDb.db"), "SELECT name FROM sqlite_master"));
            Assert.Empty(Started.Sql(Path.Combine(folder, "StoreDataBox.db"), "SELECT name FROM sqlite_master"));
        }

        [Fact]
        public void WJTest_inserts_a_row_per_sender_of_the_last_year()
        {
            var file = CreateResources("StoreDataBox", "006_WJTest/src/WJTest");
            using var sql = Started.SqlServer(folder);
            using var cosmosDb = Started.CosmosDb();
            // Sender 7's documents are 1, 300 and 400 days old, so only two fall within the last
            // year; sender 8 has one.
            Started.Seed(cosmosDb, "OrdersDB", "HardwareOrderCollection",
                new { id = "1", SenderId = 7, FileName = "a", SendedTime = DateTime.Now.AddDays(-1) },
                new { id = "2", SenderId = 7, FileName = "b", SendedTime = DateTime.Now.AddDays(-300) },
                new { id = "3", SenderId = 7, FileName = "c", SendedTime = DateTime.Now.AddDays(-400) },
                new { id = "4", SenderId = 8, FileName = "d", SendedTime = DateTime.Now.AddDays(-2) });

            using (new Started("dotnet", Started.Built("006_WJTest/src/WJTest", "WJTest.dll"), ("HOME", folder), ("STOREDATABOX_CONNECTION", Connection(sql, "StoreDataBox")), ("COSMOS_URL", cosmosDb.Url), ("COSMOS_KEY", "a2V5")))
            {
                // More than one row means that both senders were written.
                Started.WaitUntil(() => Started.Sql(file, "SELECT * FROM Resources").Count > 1);
            }

            // Integer division gives the expected week number, for example day 45 gives 6.
            var week = DateTime.Now.DayOfYear / 7;
            // Ordering by UserId puts sender 7's count of 2 before sender 8's count of 1.
            Assert.Equal(new[] { $"2|{week}|7", $"1|{week}|8" }, Started.Sql(file, "SELECT NumberOfFile, NumberOfWeek, UserId FROM Resources ORDER BY UserId"));
        }
    }
}
