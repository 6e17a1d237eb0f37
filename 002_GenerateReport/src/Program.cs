/*
 * Builds a generic host with the WebJobs timer extension, so timer-triggered methods run on
 * schedule until console shutdown stops the host.
 */
using Microsoft.Extensions.Hosting;
using System;
using System.Threading.Tasks;

namespace GenerateReport
{
    class Program
    {
        static async Task Main()
        {
            var builder = new HostBuilder().UseEnvironment(EnvironmentName.Development).ConfigureWebJobs(b => b.AddTimers()).UseConsoleLifetime();
            var host = builder.Build();

            using (host)
            {
                await host.RunAsync();
            }
        }
    }
}
