/*
 * A postal address with up to three address lines, city, county, post code and country. Its
 * collections are the inverse sides of address links from users, academies, registered coaches and
 * registered players, so several of them can share one address row.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenbeTo.Models
{
    public class UserAddress
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Key]
        public int ID { get; set; }
        public string FirstLineAddress { get; set; }
        public string SecondLineAddress { get; set; }
        public string ThirdLineAddress { get; set; }
        public string City { get; set; }
        public string County { get; set; }
        public string PostCode { get; set; }
        public string Country { get; set; }

        public ICollection<ApplicationUser> Users { get; set; }
        public ICollection<Academy> Academies { get; set; }
        public ICollection<CoachRegistered> CoachesRegistered { get; set; }
        public ICollection<PlayerRegistered> PlayersRegistered { get; set; }
    }
}
