using System;

namespace FenbeTo.Models
{
    public class PlayerPosition_T
    {
        public int ID { get; set; }
        public int PositionID { get; set; }
        /// <summary>
        /// LanguageID chooses the language of Name for the position that PositionID points to.
        /// </summary>
        public int LanguageID { get; set; }
        public string Name { get; set; }
        public PlayerPosition PlayerPosition { get; set; }
    }
}
