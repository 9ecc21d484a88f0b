/*
 * Defines the class-room DTO and its mapper. The selector projects all six entity fields into a
 * new DTO, while MapToModel writes back only the editable fields onto an entity the caller
 * supplies.
 */
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using System;
using System.Linq.Expressions;

namespace FenbeTo.DTO.Shared
{
    public class ClassRoomDTO
    {
        public int ID { get; set; }

        public int AcademyID { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? EndDate { get; set; }
    }

    public class ClassRoomMapper : MapperBase<ClassRoom, ClassRoomDTO>
    {
        public override Expression<Func<ClassRoom, ClassRoomDTO>> SelectorExpression =>
            p => new ClassRoomDTO()
            {
                ID = p.ID,
                AcademyID = p.AcademyID,
                Name = p.Name,
                Description = p.Description,
                StartDate = p.StartDate,
                EndDate = p.EndDate
            };

        /// <summary>
        /// ID and AcademyID are not copied, so the target model keeps the key and academy it
        /// already has, whatever the DTO carries.
        /// </summary>
        public override void MapToModel(ClassRoomDTO dto, ClassRoom model)
        {
            model.Name = dto.Name;
            model.Description = dto.Description;
            model.StartDate = dto.StartDate;
            model.EndDate = dto.EndDate;
        }
    }
}
