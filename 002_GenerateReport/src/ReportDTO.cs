/*
 * Carries the same three integers that the report insert writes as columns.
 */
namespace GenerateReport
{
    public class ReportDTO
    {
        public int NumOfFile { get; set; }
        public int NumOfWeek { get; set; }
        public int UserId { get; set; }
    }
}
