/*
 * Maps coach certificates to DTOs and back. The selector reads the related CertificateType to fill
 * two flattened fields. MapToModel copies only the certificate's own columns, so the flattened
 * values never flow back into the entity.
 */
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using System;
using System.Linq.Expressions;

namespace FenbeTo.DTO.Shared
{
    public class CoachCertificateMapper : MapperBase<CoachCertificate, CoachCertificateDTO>
    {
        /// <summary>
        /// Uses explicit != null tests because expression trees cannot contain the ?. operator.
        /// With no certificate type, the name is null and CanExpire falls back to false.
        /// </summary>
        public override Expression<Func<CoachCertificate, CoachCertificateDTO>> SelectorExpression =>
            p => new CoachCertificateDTO
            {
                ID = p.ID,
                CoachID = p.CoachID,
                CertificateTypeID = p.CertificateTypeID,
                Name = p.Name,
                URL = p.URL,
                ExpiryDate = p.ExpiryDate,
                CertificateTypeName = p.CertificateType != null ? p.CertificateType.Name : null,
                CertificateTypeCanExpire = p.CertificateType != null ? p.CertificateType.CanExpire : false
            };

        public override void MapToModel(CoachCertificateDTO dto, CoachCertificate model)
        {
            model.ID = dto.ID;
            model.CoachID = dto.CoachID;
            model.CertificateTypeID = dto.CertificateTypeID;
            model.Name = dto.Name;
            model.URL = dto.URL;
            model.ExpiryDate = dto.ExpiryDate;
        }
    }
}
