/*
 * Plain carrier describing a certificate type, with flags for expiry and multiple file
 * attachments.
 */
namespace FenbeTo.DTO.Shared
{
    public class CertificateTypeDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public bool CanExpire { get; set; }
        public bool AllowMultipleFiles { get; set; }

    }
}
