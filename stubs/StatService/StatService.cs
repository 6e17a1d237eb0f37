// Stand-in for the StatService, a server that can't be had: the one operation that ShiftAssistance's
// StatServiceClient calls, under the same contract name. launcher/Launcher.cs opens it at SERVICE_URL.
using System.ServiceModel;

namespace StatServiceStandIn
{
    [ServiceContract]
    public interface IStatService
    {
        [OperationContract]
        double MultiplyIndicators(double ind1, double ind2, double ind3);
    }

    public class StatService : IStatService
    {
        public double MultiplyIndicators(double ind1, double ind2, double ind3) => ind1 * ind2 * ind3;
    }
}
