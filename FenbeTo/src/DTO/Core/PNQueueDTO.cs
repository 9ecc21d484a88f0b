/*
 * Plain queue item naming a record, a user, a queue type and a whitelabeller, with no change
 * notification.
 */
namespace FenbeTo.DTO.Core
{
    public class PNQueueDTO: IQueueDataDTO
    {
        public int RecordID { get; set; }
        public string UserID { get; set; }
        public PNQueueType QueueType { get; set; }
        public int WhitelabellerID { get; set; }
    }
}
