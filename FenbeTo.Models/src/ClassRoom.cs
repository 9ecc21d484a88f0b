using System;

namespace FenbeTo.Models
{
    public class ClassRoom
    {
        public int ID { get; set; }
        public int AcademyID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Both dates are nullable, so a class may have no start or end date.
        /// </summary>
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }
}
