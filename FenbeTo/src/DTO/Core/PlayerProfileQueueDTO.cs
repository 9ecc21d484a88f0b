/*
 * Plain pair of history and squad numbers, with no interface and no notification.
 */
namespace FenbeTo.DTO.Core
{
    public class PlayerProfileQueueDTO
    {
        public int HistoryID { get; set; }
        public int SquadID { get; set; }
    }
}
