/*
 * Wraps the highest-first BestShiftDTO list that GetBestShift returns.
 */
using System.Collections.Generic;

namespace RVII.ModelsDTO
{
    public class BestShiftsDTO
    {
        public IList<BestShiftDTO> bestUsers { get; set; }
    }
}
