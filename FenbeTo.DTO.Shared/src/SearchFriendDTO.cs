/*
 * Holds a friend-search result: a string FriendID and a separate int ID, with name, image, status,
 * academy name and a CanAdd flag.
 */
namespace FenbeTo.DTO.Shared
{
    public class SearchFriendDTO
    {
        public string FriendID { get; set; }
        public string Name { get; set; }
        public string Image { get; set; }
        public bool CanAdd { get; set; }
        public string Status { get; set; }
        public string AcademyName { get; set; }
        public int ID { get; set; }
    }
}
