/*
 * Records one visitor sign-in: name, contact details, length of stay, guest count, submission
 * time, newsletter opt-in and the submitting IP address. The nullable LocationID optionally ties
 * it to a Location.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class TrackTraceVistor
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }
        [ForeignKey("Location")]
        public int? LocationID { get; set; }
        public Location Location { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PhoneNumber { get; set; }
        public string EmailAddress { get; set; }
        /// <summary>
        /// Stored as free text rather than as a duration.
        /// </summary>
        public string LengthOfStay { get; set; }
        public int NumberOfGuest { get; set; }
        public DateTime DateSubmitted { get; set; }
        public bool NewsletterOptIn { get; set; }  
        public string IpAddressAtSubmit { get; set; }
    }
}
