/*
 * Plain strings for one coaching point: its text plus animation, video, GIF and practice links.
 */
namespace FenbeTo.DTO.Core
{
    public class SessionKeyCoachingPointDTO
    {
        public string KeyCoachingPoint { get; set; }
        public string AnimationUrl { get; set; }
        public string VideoLink { get; set; }
        public string AnimationGif { get; set; }
        public string PracticeUrl { get; set; }
    }
}
