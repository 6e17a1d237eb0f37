using System;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Threading;

/// <summary>
/// Start of a WCF service part, in place of WcfSvcHost or IIS: opens a ServiceHost for the service class of
/// this program with a BasicHttpBinding endpoint at SERVICE_URL and runs until stopped.
/// </summary>
static class Launcher
{
    static void Main()
    {
        var address = Environment.GetEnvironmentVariable("SERVICE_URL") ?? "http://127.0.0.1:8080/";
        var service = Assembly.GetEntryAssembly().GetTypes().First(t => t.IsClass && t.GetInterfaces().Any(IsContract));
        var host = new ServiceHost(service);
        host.AddServiceEndpoint(service.GetInterfaces().First(IsContract), new BasicHttpBinding(), address);
        host.Open();
        Console.WriteLine(service.FullName + " listening at " + address);
        Thread.Sleep(Timeout.Infinite);
    }

    static bool IsContract(Type type) => type.IsDefined(typeof(ServiceContractAttribute), false);
}
