/*
 * Pairs a "UserName Surname" key with its summed, truncated score.
 */
namespace RVII.ModelsDTO
{
    public class BestUserDTO
    {
        public string username { get; set; }
        public int result { get; set; }
    }
}
