using System;

namespace FenbeTo.Models
{
    /// <summary>
    /// CoachCertificate refers to these rows through CertificateTypeID.
    /// </summary>
    public class CertificateType
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public bool CanExpire { get; set; }
        public bool AllowMultipleFiles { get; set; }
    }
}
