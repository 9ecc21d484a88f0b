/*
 * Plain queue item naming a window and a whitelabeller, with no change notification.
 */
namespace FenbeTo.DTO.Core
{
    public class TransferQueueDTO: IQueueDataDTO
    {
        public int WindowID { get; set; }
        public int WhitelabellerID { get; set; }
    }
}
