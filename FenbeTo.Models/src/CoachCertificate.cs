using System;

namespace FenbeTo.Models
{
    public class CoachCertificate
    {
        public int ID { get; set; }
        public string CoachID { get; set; }
        public int CertificateTypeID { get; set; }
        public string Name { get; set; }
        public string URL { get; set; }
        /// <summary>
        /// Nullable, so a certificate can be stored without an expiry date.
        /// </summary>
        public DateTime? ExpiryDate { get; set; }
        public CertificateType CertificateType { get; set; }
    }
}
