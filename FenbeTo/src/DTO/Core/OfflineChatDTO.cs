/*
 * Queue payload holding a PartitionKey and RowKey pair plus the WhitelabellerID.
 */
namespace FenbeTo.DTO.Core
{
    public class OfflineChatDTO : IQueueDataDTO
    {
        public string PartitionKey { get; set; }

        public string RowKey { get; set; }

        public int WhitelabellerID { get; set; }
    }
}
