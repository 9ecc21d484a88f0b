using System;

namespace FenbeTo.Models
{
    public class PreparedSession
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string CoolDown { get; set; }
        public string WarmUp { get; set; }
        public DateTime DateCreated { get; set; }
        public string AuthorID { get; set; }
        /// <summary>
        /// Nullable, so a session can be marked neither active nor inactive; null is a third state.
        /// </summary>
        public bool? IsActive { get; set; }
        public ApplicationUser Author { get; set; }
    }
}
