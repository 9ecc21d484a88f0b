using System;

namespace FenbeTo.Models
{
    public class CoachInformation
    {
        public int ID { get; set; }
        /// <summary>
        /// String, to match the string Id type of ApplicationUser.
        /// </summary>
        public string UserID { get; set; }
        public string EmergencyName { get; set; }
        public string EmergencyNumber { get; set; }
        public string Qualifications { get; set; }
        public int? ManagerID { get; set; }
    }
}
