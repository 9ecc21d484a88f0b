/*
 * Queue payload naming a record by RecordID and Name, with its GeneralProcessType and
 * WhitelabellerID.
 */
namespace FenbeTo.DTO.Core
{
    public class GeneralProcessingDTO : IQueueDataDTO
    {
        public int RecordID { get; set; }

        public string Name { get; set; }

        public GeneralProcessType ProcessType { get; set; }

        public int WhitelabellerID { get; set; }
    }
}
