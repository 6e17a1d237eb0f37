using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Net.Sockets;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace JobTests
{
    /// <summary>
    /// A program or stand-in started as its README starts it, on a free loopback port, and stopped at the end.
    /// </summary>
    public sealed class Started : IDisposable
    {
        /// <summary>
        /// The test output folder is tests/JobTests/bin/&lt;configuration&gt;/&lt;framework&gt;/,
        /// so five levels up lands on the repository root.
        /// </summary>
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../.."));

        /// <summary>
        /// For a base directory such as …/bin/Debug/net10.0/, the trailing '/' is removed and the
        /// parent's name is taken, giving "Debug". Programs are then looked up in the same
        /// configuration as the tests.
        /// </summary>
        private static readonly string Configuration = Path.GetFileName(Path.GetDirectoryName(AppContext.BaseDirectory.TrimEnd('/')));

        private readonly Process process;

        /// <summary>
        /// The port is chosen once, before the process starts, so it can be written into the
        /// arguments and environment.
        /// </summary>
        public int Port { get; } = FreePort();

        public string Url => $"http://127.0.0.1:{Port}/";

        public Started(string file, string arguments, params (string Name, string Value)[] settings)
        {
            var info = new ProcessStartInfo(file, arguments.Replace("PORT", Port.ToString())) { RedirectStandardOutput = true };
            foreach (var (name, value) in settings)
            {
                // The start info's environment begins as a copy of this process's variables, so
                // settings add to them or override them.
                info.Environment[name] = value.Replace("PORT", Port.ToString());
            }

            process = Process.Start(info);
            // The output is read asynchronously and discarded so that a chatty child never blocks
            // on a full pipe.
            process.OutputDataReceived += (s, e) => { };
            process.BeginOutputReadLine();
        }

        /// <summary>
        /// Starts a server and waits until its port answers.
        /// </summary>
        public static Started Server(string file, string arguments, params (string, string)[] settings)
        {
            var server = new Started(file, arguments, settings);
            // The server counts as ready once a TCP connect succeeds. After 60 seconds without
            // one, it is returned anyway, and later calls then fail.
            WaitUntil(() =>
            {
                try
                {
                    new TcpClient("127.0.0.1", server.Port).Dispose();
                    return true;
                }
                catch (SocketException)
                {
                    return false;
                }
            });
            return server;
        }

        /// <summary>
        /// The path of a program in the output of its project folder.
        /// </summary>
        public static string Built(string project, string file, string framework = "net10.0") =>
            Path.Combine(Root, project, "bin", Configuration, framework, file);

        public static Started SqlServer(string folder) => Server("dotnet", $"{Built("stubs/SqlServer", "SqlServer.dll")} PORT {folder}");

        public static Started CosmosDb() => Server("node", $"{Root}/stubs/CosmosDb/server.js PORT");

        public static void Seed(Started cosmosDb, string database, string collection, params object[] documents)
        {
            using var http = new HttpClient { BaseAddress = new Uri(cosmosDb.Url) };
            // The database and collection replies are awaited but their status is not checked;
            // only each document post must succeed.
            http.PostAsJsonAsync("dbs", new { id = database }).Wait();
            http.PostAsJsonAsync($"dbs/{database}/colls", new { id = collection }).Wait();
            foreach (var document in documents)
            {
                http.PostAsJsonAsync($"dbs/{database}/colls/{collection}/docs", document).Result.EnsureSuccessStatusCode();
            }
        }

        public static int FreePort()
        {
            // Port 0 lets the system pick an unused port. The port is freed again on Stop, so it
            // is only known to be free at that moment.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static void WaitUntil(Func<bool> condition)
        {
            // The condition is checked before each 200 ms sleep. The loop ends silently at the 60
            // second deadline, so callers must assert the outcome themselves.
            for (var stop = DateTime.Now.AddSeconds(60); !condition() && DateTime.Now < stop;)
            {
                Thread.Sleep(200);
            }
        }

        /// <summary>
        /// Runs SQL on a SQLite file; a query answers each row as its values joined by '|'.
        /// </summary>
        public static List<string> Sql(string file, string sql)
        {
            // With pooling off, disposing the connection really closes the file, so other
            // processes see the changes.
            using var connection = new SqliteConnection("Data Source=" + file + ";Pooling=False");
            connection.Open();
            var command = connection.CreateCommand();
            command.CommandText = sql;
            // Scripts with several statements, such as schemas and inserts, also run through this
            // reader. They yield no rows, so the list comes back empty.
            using var reader = command.ExecuteReader();
            var rows = new List<string>();
            while (reader.Read())
            {
                // Row (1, 1, 2, 1, 2) becomes "1|1|2|1|2"; the column names are not included.
                rows.Add(string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(reader.GetValue)));
            }

            return rows;
        }

        public void Dispose()
        {
            // Killing the whole tree also stops children such as a host's worker, and waiting
            // ensures the port and files are released.
            process.Kill(true);
            process.WaitForExit();
        }
    }
}
