/*
 * Carries a prepared training session with its author's name and image. SelectorExpression copies
 * the session's own fields and reads FirstName, LastName and ImageURL from Author, giving nulls
 * when Author is null. MapToModel writes back only the session's own fields.
 */
using System;
using System.Linq.Expressions;
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;

namespace FenbeTo.DTO.Shared
{
    public class PreparedSessionDTO
    {
        /// <summary>
        /// Not set by SelectorExpression or copied by MapToModel, so it stays null unless the
        /// caller assigns it.
        /// </summary>
        public bool? IsWarmUp { get; set; }

        public int ID { get; set; }

        public string Name { get; set; }

        public string CoolDown { get; set; }
        public string WarmUp { get; set; }
        public DateTime DateCreated { get; set; }
        /// <summary>
        /// Key of the author; the three Author* fields are one-way copies, and editing them does
        /// not alter the author.
        /// </summary>
        public string AuthorID { get; set; }

        public bool? IsActive { get; set; }
        
        public string AuthorFirstName { get; set; }
        
        public string AuthorLastName { get; set; }
        
        public string AuthorImageURL { get; set; }
    }

    public class PreparedSessionMapper :
        MapperBase<PreparedSession, PreparedSessionDTO>
    {
        public override Expression<Func<PreparedSession, PreparedSessionDTO>> SelectorExpression => p => new PreparedSessionDTO
        {

            ID = p.ID,
            Name = p.Name,
            CoolDown = p.CoolDown,
            WarmUp = p.WarmUp,
            DateCreated = p.DateCreated,
            AuthorID = p.AuthorID,
            IsActive = p.IsActive,
            AuthorFirstName = p.Author == null ? null : p.Author.FirstName,
            AuthorLastName = p.Author == null ? null : p.Author.LastName,
            AuthorImageURL = p.Author == null ? null : p.Author.ImageURL
        };

        public override void MapToModel(PreparedSessionDTO dto, PreparedSession model)
        {
            model.ID = dto.ID;
            model.Name = dto.Name;
            model.CoolDown = dto.CoolDown;
            model.WarmUp = dto.WarmUp;
            model.DateCreated = dto.DateCreated;
            model.AuthorID = dto.AuthorID;
            model.IsActive = dto.IsActive;
        }
    }
}
