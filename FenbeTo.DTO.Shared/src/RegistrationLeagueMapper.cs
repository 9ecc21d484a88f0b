/*
 * Converts Academy entities to RegistrationLeagueDTO through an expression tree that a LINQ
 * provider can translate into a query, and copies the DTO's scalar fields back onto an existing
 * academy.
 */
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace FenbeTo.DTO.Shared
{
    public class RegistrationLeagueMapper : MapperBase<Academy, RegistrationLeagueDTO>
    {

        DivisionMapper _divisionMapper = new DivisionMapper();

        public override Expression<Func<Academy, RegistrationLeagueDTO>> SelectorExpression
        {

            get {

                return p => new RegistrationLeagueDTO
                {
                    ID = p.ID,
                    Name = p.Name,
                    IsActive = p.IsActive,
                    Image = p.Image,
                    UseMBO = p.UseMBO,
                    Divisions = p.Divisions.Select(x => new DivisionDTO
                    {
                        ID = x.ID,
                        Name = x.Name,
                        ShortCode = x.ShortCode
                    }).ToList()
                
                };
            
            
            }

        }



        /// <summary>
        /// Divisions are not written back, so the model's collection stays as it was.
        /// </summary>
        public override void MapToModel(RegistrationLeagueDTO dto, Academy model)
        {

            model.ID = dto.ID;
            model.Name = dto.Name;
            model.IsActive = dto.IsActive;
            model.Image = dto.Image;
            model.UseMBO = dto.UseMBO;

        }
    }
}
