/*
 * Pairs a shift Id with its score truncated to int.
 */
namespace RVII.ModelsDTO
{
    public class BestShiftDTO
    {
        public int id { get; set; }
        public int result { get; set; }
    }
}
