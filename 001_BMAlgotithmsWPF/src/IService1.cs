/*
 * Declares a WCF service contract whose single operation reduces a list of doubles to one double.
 */
using System.Collections.Generic;
using System.Numerics;
using System.ServiceModel;

namespace BMAlgotithmsWPF
{
    [ServiceContract]
    public interface IService1
    {
        [OperationContract]
        double EstimateIndicator(IList<double> dataTime);
    }
}
