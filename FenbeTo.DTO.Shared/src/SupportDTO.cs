using System;

namespace FenbeTo.DTO.Shared
{
    /// <summary>
    /// Support data transfer object
    /// </summary>
    public class SupportDTO
    {
        /// <summary>
        /// Gets or sets ID
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Gets or sets subject
        /// </summary>
        public string Subject { get; set; }

        /// <summary>
        /// Gets or sets body
        /// </summary>
        public string Body { get; set; }

        /// <summary>
        /// Gets or sets author ID
        /// </summary>
        public string AuthorID { get; set; }

        /// <summary>
        /// Gets or sets date entered
        /// </summary>
        public DateTime DateEntered { get; set; }

        /// <summary>
        /// Gets or sets image URL
        /// </summary>
        public string ImageURL { get; set; }
    }
}
