namespace FenbeTo.DTO.Shared
{
    /// <summary>
    /// Stream tag data transfer object
    /// </summary>
    public class StreamTagDTO : BaseDTO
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
        /// Gets or sets a value indicating whether is part of highlight
        /// </summary>
        public bool IsPartOfHighlight { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is a goal
        /// </summary>
        public bool IsAGoal { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is opponent goal
        /// </summary>
        public bool IsOpponentGoal { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether select player
        /// </summary>
        public bool SelectPlayer { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is active
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Gets or sets academy ID
        /// </summary>
        public int AcademyID { get; set; }
    }
}
