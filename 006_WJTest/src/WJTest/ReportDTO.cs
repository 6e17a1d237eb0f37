namespace WJTest
{
    /// <summary>
    /// One row of the per-user weekly upload report written to the Resources table.
    /// </summary>
    public class ReportDTO
    {
        /// <summary>
        /// Количество файлов
        /// </summary>
        public int NumOfFile { get; set; }

        /// <summary>
        /// Номер недели
        /// </summary>
        public int NumOfWeek { get; set; }
        
        /// <summary>
        /// Id пользователя
        /// </summary>
        public int UserId { get; set; }
    }
}
