namespace FenbeTo.DTO.Shared
{
    /// <summary>
    /// Squad group data transfer object
    /// </summary>
    public class SquadGroupDTO
    {
        /// <summary>
        /// Gets or sets ID
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Gets or sets name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to use icon v 1
        /// </summary>
        public bool UseIconV1 { get; set; }
    }
}
