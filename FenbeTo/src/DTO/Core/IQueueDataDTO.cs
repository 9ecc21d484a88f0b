/*
 * Contract for queued data: each implementer exposes a readable and writable WhitelabellerID.
 */
namespace FenbeTo.DTO.Core
{
    public interface IQueueDataDTO
    {
        public int WhitelabellerID { get; set; }
    }
}
