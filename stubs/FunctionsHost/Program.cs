// Stand-in for the Azure Functions host, which is not served: routes GET and POST /api/Funv1 on the address of
// --urls to ReportFun's Funv1.Run with the request and a logger, and writes the int it returns as the body.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using ReportFun;

namespace FunctionsHost
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var app = WebApplication.Create(args);
            app.MapMethods("/api/Funv1", new[] { "GET", "POST" }, (HttpRequest req, ILoggerFactory loggers) => Funv1.Run(req, loggers.CreateLogger("Funv1")));
            app.Run();
        }
    }
}
