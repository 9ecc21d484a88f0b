/*
 * Carries the URL string of an image, with no validation.
 */
namespace FenbeTo.DTO.Shared
{
   public class ImageUpload
    {
        public string ImageUrl { get; set; }
    }
}
