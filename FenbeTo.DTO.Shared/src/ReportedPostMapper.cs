/*
 * Maps ReportedPost entities to ReportedPostDTO with a projection a query provider can translate,
 * and copies the DTO's fields back onto an existing entity. Both directions carry the same eight
 * fields.
 */
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using System;
using System.Linq.Expressions;

namespace FenbeTo.DTO.Shared
{
    public class ReportedPostMapper : MapperBase<ReportedPost, ReportedPostDTO>
    {
        public override Expression<Func<ReportedPost, ReportedPostDTO>> SelectorExpression
        {

            get {

                return p => new ReportedPostDTO
                {
                    ID = p.ID,
                    PostID = p.PostID,
                    UserID = p.UserID,
                    ReasonID = p.ReasonID,
                    OtherReason = p.OtherReason,
                    DateReported = p.DateReported,
                    DateResponded = p.DateResponded,
                    DateResolved = p.DateResolved

                };
            
            
            }

        }


        /// <summary>
        /// Updates the model in place, ID included. Null response or resolution dates on the DTO
        /// overwrite any dates the model held, so a partial DTO clears those values.
        /// </summary>
        public override void MapToModel(ReportedPostDTO dto, ReportedPost model)
        {

            model.ID = dto.ID;
            model.PostID = dto.PostID;
            model.UserID = dto.UserID;
            model.ReasonID = dto.ReasonID;
            model.OtherReason = dto.OtherReason;
            model.DateReported = dto.DateReported;
            model.DateResponded = dto.DateResponded;
            model.DateResolved = dto.DateResolved;

        }
    }
}
