/*
 * Wraps the highest-first BestUserDTO list that GetBestUser returns.
 */
using System.Collections.Generic;

namespace RVII.ModelsDTO
{
    public class BestUsersDTO
    {
        public IList<BestUserDTO> bestUsers { get; set; }
    }
}
