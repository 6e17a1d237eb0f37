// Stand-in for the WebJobs SDK 2.x host API, which is not served: the members that WJTest's Program calls, handing
// the work on to the served 3.x host (HostBuilder, ConfigureWebJobs, AddTimers), which runs the Functions class of
// the entry assembly and, as the 2.x host does, logs each run and its failure to the console.
extern alias WebJobs3;
using System;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using WebJobs3::Microsoft.Extensions.Hosting;

namespace Microsoft.Azure.WebJobs
{
    public class JobHostConfiguration
    {
        /// <summary>
        /// The storage account is not used: the 3.x timers keep their status on the local disk.
        /// </summary>
        public JobHostConfiguration(string dashboardAndStorageConnectionString)
        {
        }

        internal bool Timers { get; set; }

        internal string Environment { get; set; } = EnvironmentName.Production;

        /// <summary>
        /// True where the setting AzureWebJobsEnv is Development.
        /// </summary>
        public bool IsDevelopment => System.Environment.GetEnvironmentVariable("AzureWebJobsEnv") == EnvironmentName.Development;

        public void UseDevelopmentSettings() => Environment = EnvironmentName.Development;
    }

    public static class TimersJobHostConfigurationExtensions
    {
        public static void UseTimers(this JobHostConfiguration config) => config.Timers = true;
    }

    public class JobHost
    {
        private readonly IHost host;

        public JobHost(JobHostConfiguration config)
        {
            host = new HostBuilder().UseEnvironment(config.Environment).ConfigureWebJobs(b =>
            {
                if (config.Timers)
                {
                    b.AddTimers();
                }
            }).ConfigureLogging(b => b.AddConsole()).Build();
        }

        /// <summary>
        /// Runs the host until it stops (Ctrl+C or SIGTERM).
        /// </summary>
        public void RunAndBlock() => host.Run();
    }
}
