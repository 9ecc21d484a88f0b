namespace FenbeTo.DTO.Shared
{
    /// <summary>
    /// Squad data transfer object
    /// </summary>
    public class SquadDTO : BaseDTO
    {
        /// <summary>
        /// Gets or sets player count
        /// </summary>
        public int PlayerCount { get; set; }

        /// <summary>
        /// Gets or sets coach count
        /// </summary>
        public int CoachCount { get; set; }

        /// <summary>
        /// Gets or sets ID
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Gets or sets academy ID
        /// </summary>
        public int AcademyID { get; set; }

        /// <summary>
        /// Gets or sets name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets age group ID
        /// </summary>
        public int AgeGroupID { get; set; }

        /// <summary>
        /// Gets or sets squad group ID
        /// </summary>
        public int SquadGroupID { get; set; }

        /// <summary>
        /// Gets or sets image URL
        /// </summary>
        public string ImageURL { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is deleted
        /// </summary>
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether require payment to register
        /// </summary>
        public bool RequirePaymentToRegister { get; set; }

        /// <summary>
        /// Gets or sets registration data
        /// </summary>
        public string RegistrationData { get; set; }

        /// <summary>
        /// Gets or sets registration fee
        /// </summary>
        public decimal? RegistrationFee { get; set; }

        private bool _isExpanded;
        public bool IsExpanded { get => _isExpanded; set => SetProperty(ref _isExpanded, value); }
    }
}
