/*
 * Converts between CertificateType entities and their DTOs. The selector projects an entity into a
 * new DTO, and MapToModel copies a DTO's values back onto an existing entity. Both directions
 * carry the same four fields, including ID.
 */
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using System;
using System.Linq.Expressions;

namespace FenbeTo.DTO.Shared
{
    public class CertificateTypeMapper : MapperBase<CertificateType, CertificateTypeDTO>
    {
        public override Expression<Func<CertificateType, CertificateTypeDTO>> SelectorExpression
        {
            get
            {
                // Returned as an expression tree rather than a delegate, so it can be inspected or
                // translated as well as compiled.
                return p => new CertificateTypeDTO
                {
                    ID = p.ID,
                    Name = p.Name,
                    CanExpire = p.CanExpire,
                    AllowMultipleFiles = p.AllowMultipleFiles

                };
            }
        }

        public override void MapToModel(CertificateTypeDTO dto, CertificateType model)
        {
            model.ID = dto.ID;
            model.Name = dto.Name;
            model.CanExpire = dto.CanExpire;
            model.AllowMultipleFiles = dto.AllowMultipleFiles;
        }
    }
}
