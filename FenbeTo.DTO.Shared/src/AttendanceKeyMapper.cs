/*
 * Maps AttendanceKey models to AttendanceKeyDTO through a selector expression and copies edits
 * from a DTO back onto an existing model.
 */
using System;
using System.Linq.Expressions;
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;

namespace FenbeTo.DTO.Shared
{
    public class AttendanceKeyMapper : MapperBase<AttendanceKey, AttendanceKeyDTO>
    {
        public override Expression<Func<AttendanceKey, AttendanceKeyDTO>> SelectorExpression
        {
            get
            {
                return p => new AttendanceKeyDTO()
                {
                    ID = p.ID,
                    AcademyID = p.AcademyID,
                    Name = p.Name,
                    IsPresent = p.IsPresent,
                    ShortName = p.ShortName
                };
            }
        }

        /// <summary>
        /// Copies only Name, IsPresent and ShortName; the model's ID and AcademyID keep whatever
        /// values they already had, whatever the DTO holds.
        /// </summary>
        public override void MapToModel(AttendanceKeyDTO dto, AttendanceKey model)
        {
            model.Name = dto.Name;
            model.IsPresent = dto.IsPresent;
            model.ShortName = dto.ShortName;
        }
    }
}
