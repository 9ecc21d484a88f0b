/*
 * Flat record for one subcategory result. The PlayerGamification-prefixed properties repeat fields
 * of the linked player entry next to its ID.
 */
using System;
namespace FenbeTo.DTO.Shared
{
    public class GamificationResultDTO
    {
        public int ID { get; set; }
        public int PlayerGamificationID { get; set; }
        public int GamificationSubCategoryID { get; set; }
        public int ResultValue { get; set; }
        public string PlayerGamificationPlayerID { get; set; }
        public DateTime PlayerGamificationDateTested { get; set; }
        public string PlayerGamificationAuthorID { get; set; }
        public int PlayerGamificationSquadID { get; set; }
        /// <summary>
        /// Nullable, so a result can exist without any history record.
        /// </summary>
        public int? PlayerGamificationHistoryID { get; set; }
    }
}
