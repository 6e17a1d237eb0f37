/*
 * Inserts one row of report figures into a SQL Server table on an hourly timer. UpdateDB passes
 * fixed numbers to SaveDataToSQL, which opens a connection, runs a parameterized INSERT and
 * returns whether it succeeded. UpdateDB turns a false result into an exception so the WebJobs
 * host records the run as failed.
 */
using Microsoft.Azure.WebJobs;
using System;
using System.Data.SqlClient;
using System.IO;

namespace GenerateReport
{
    public class Functions
    {
        /// <summary>
        /// The six-field cron expression includes seconds, so it fires at second 0 of minute 32
        /// every hour (for example 09:32:00, then 10:32:00). RunOnStartup also triggers one run
        /// when the host starts.
        /// </summary>
        public static void UpdateDB([TimerTrigger("0 32 * * * *", RunOnStartup = true)] TimerInfo timerInfo, TextWriter log)
        {
            // Always writes the same three values; a failed insert fails the run.
            var res = SaveDataToSQL(3, 10, 3);
            if (!res)
                throw new InvalidOperationException("Saving the report to ReportsDb failed.");
        }

        private static bool SaveDataToSQL(int numOfFile, int numOfWeek, int userId)
        {
            try
            {

                // The environment variable takes precedence, and the literal is used only when it
                // is unset.
                var connectionString = Environment.GetEnvironmentVariable("REPORTSDB_CONNECTION") ?? "Server=tcp:sqlserver.example,1433;Initial Catalog=ReportsDb;Persist Security Info=False;User ID=<user-id>;Password=<password>;MultipleActiveResultSets=False;Encrypt=True;TrustServerCertificate=False;Connection Timeout=30;";

                using (SqlConnection cnn = new SqlConnection(connectionString))
                {

                    using (SqlCommand cmd = new SqlCommand())
                    {

                        // The values go in as parameters rather than being spliced into the SQL
                        // text.
                        cmd.CommandText = "INSERT INTO Resources(NumberOfFile, NumberOfWeek, UserId ) VALUES(@numOfFile, @numOfWeek, @userId)";
                        cmd.Parameters.AddWithValue("@numOfFile", numOfFile);
                        cmd.Parameters.AddWithValue("@numOfWeek", numOfWeek);
                        cmd.Parameters.AddWithValue("@userId", userId);

                        cmd.Connection = cnn;
                        cnn.Open();
                        cmd.ExecuteReader();

                        cnn.Close();
                    }
                }
            }
            catch (Exception)
            {
                // Any exception from opening the connection or running the insert ends up here,
                // and its detail is dropped.
                return false;
            }
            return true;
        }

    }
}
