/*
 * Carries one coach certificate, plus its certificate type's name and expiry flag copied into
 * plain properties.
 */
using System;

namespace FenbeTo.DTO.Shared
{
    public class CoachCertificateDTO
    {
        public int ID { get; set; }
        public string CoachID { get; set; }
        public int CertificateTypeID { get; set; }
        public string Name { get; set; }
        public string URL { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public string CertificateTypeName { get; set; }
        public bool CertificateTypeCanExpire { get; set; }
    }
}
