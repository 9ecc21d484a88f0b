using System;

namespace FenbeTo.Models
{
    public class PlayersInfo
    {
        public int ID { get; set; }
        /// <summary>
        /// String, to match the string Id type of ApplicationUser.
        /// </summary>
        public string UserID { get; set; }
        public string FathersMobile { get; set; }
        public string MothersMobile { get; set; }
        /// <summary>
        /// Held as text, so the model does not check the value as a number.
        /// </summary>
        public string SchoolYear { get; set; }
        public string SchoolDetails { get; set; }
        public string DoctorsName { get; set; }
        public string SurgeryName { get; set; }
        public string SurgeryAddress { get; set; }
        public string SurgeryTelephone { get; set; }
        public string Illness { get; set; }
        public string Allergies { get; set; }
        public string BoneFractures { get; set; }
        public string OtherConditions { get; set; }
        public string FirstContactName { get; set; }
        public string FirstContactNumber { get; set; }
        public string SecondContactName { get; set; }
        public string SecondContactNumber { get; set; }
        public string ThirdContactName { get; set; }
        public string ThirdContactNumber { get; set; }
        /// <summary>
        /// Nullable, and kept apart from the free-text PreferredPosition; this model does not tie
        /// the two together.
        /// </summary>
        public int? PositionID { get; set; }
        public string FathersEmailAddress { get; set; }
        public string MothersEmailAddress { get; set; }
        public string PreferredPosition { get; set; }
    }
}
