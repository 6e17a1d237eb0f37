using RVII.ModelsDTO;
using RVII.Model;
using System.Collections.Generic;
using System.ServiceModel;

namespace RVII
{
    /// <summary>
    /// GetBestShift and GetBestUser are both marked as operations, so both are exposed through WCF.
    /// </summary>
    [ServiceContract]
    public interface IService1
    {
        [OperationContract]
        BestShiftsDTO GetBestShift(IEnumerable<Shift> shifts, double indicatorday);
        
        /// <summary>
        /// Ranks users by their summed score; exposed through WCF like GetBestShift.
        /// </summary>
        [OperationContract]
        BestUsersDTO GetBestUser(IEnumerable<Shift> shifts, double indicatorday);
    }
}
