/*
 * Starts a WebJobs host with timer support that runs the triggered functions and blocks until the
 * process stops.
 */
using SDBWebAPI.ModelsDTO;
using Microsoft.Azure.WebJobs;

namespace WJTest
{
    class Program
    {
        static void Main()
        {

            string sdbConnection = "DefaultEndpointsProtocol=https;AccountName=<account-name>;AccountKey=<account-key>";

            var config = new JobHostConfiguration(sdbConnection);
            // Registers the timer extension that UpdateDB's TimerTrigger depends on.
            config.UseTimers();

            if (config.IsDevelopment)
            {
                config.UseDevelopmentSettings();
            }




            var host = new JobHost(config);
            // The following code ensures that the WebJob will be running continuously
            host.RunAndBlock();
        }
    }
}
