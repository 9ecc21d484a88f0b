/*
 * Plain queue item naming an activity and a whitelabeller, with no notification.
 */
namespace FenbeTo.DTO.Core
{
    public class Webm2GifQueueDTO: IQueueDataDTO
    {
        public int ActivityID { get; set; }
        public int WhitelabellerID { get; set; }
    }
}
