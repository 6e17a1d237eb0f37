using RVII.ModelsDTO;
using RVII.Model;
using System.Collections.Generic;
using System.ServiceModel;

namespace RVII
{
    /// <summary>
    /// Only GetBestShift is marked as an operation, so only it is exposed through WCF.
    /// </summary>
    [ServiceContract]
    public interface IService1
    {
        [OperationContract]
        BestShiftsDTO GetBestShift(IEnumerable<Shift> shifts, double indicatorday);
        
        /// <summary>
        /// Without OperationContract this method is callable only in-process.
        /// </summary>
        BestUsersDTO GetBestUser(IEnumerable<Shift> shifts, double indicatorday);
    }
}
