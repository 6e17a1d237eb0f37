using System;

namespace SDBWebAPI.ModelsDTO
{
    /// <summary>
    /// One uploaded file record as stored in the document collection; property names map to
    /// document fields.
    /// </summary>
    public class ResorceDTO
    {
        public string Id { get; set; }

        /// <summary>
        /// Id пользователя
        /// </summary>
        public int SenderId { get; set; }

        /// <summary>
        /// Имя файла
        /// </summary>
        public string FileName { get; set; }

        public DateTime SendedTime { get; set; }


    }
}
