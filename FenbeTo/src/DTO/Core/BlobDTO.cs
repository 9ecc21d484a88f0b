namespace FenbeTo.DTO.Core
{
    /// <summary>A file to upload to blob storage; BlobUrl holds where it was stored.</summary>
    public class BlobDTO
    {
        public string BlobName { get; set; }
        public byte[] BlobStream { get; set; }
        public string BlobUrl { get; set; }
    }
}
