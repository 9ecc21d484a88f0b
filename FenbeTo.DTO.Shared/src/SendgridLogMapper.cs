/*
 * Maps SendgridLog entities to SendgridLogDTO with a projection that a LINQ provider can
 * translate, and copies the same sixteen fields back onto an existing entity with MapToModel. Both
 * members list the fields in the same order. A field added to the DTO must be added to both
 * members to make a round trip.
 */
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using System;
using System.Linq.Expressions;

namespace FenbeTo.DTO.Shared
{
    public class SendgridLogMapper : MapperBase<SendgridLog, SendgridLogDTO>
    {
        public override Expression<Func<SendgridLog, SendgridLogDTO>> SelectorExpression
        {

            get {

                // Every DTO property is set here, so a DTO read through this selector has no
                // fields left at their defaults.
                return p => new SendgridLogDTO
                {
                    ID = p.ID,
                    LogUniqueID = p.LogUniqueID,
                    SendgridXMessageID = p.SendgridXMessageID,
                    SendgridUniqueID = p.SendgridUniqueID,
                    FromEmail = p.FromEmail,
                    FromName = p.FromName,
                    DateEmailSent = p.DateEmailSent,
                    Subject = p.Subject,
                    ToEmail = p.ToEmail,
                    MessageContentUrl = p.MessageContentUrl,
                    CanResend = p.CanResend,
                    IsResolved = p.IsResolved,
                    LastMessageStatus = p.LastMessageStatus,
                    AttemptCount = p.AttemptCount,
                    AcademyID = p.AcademyID,
                    ForUserID = p.ForUserID
                  
                };
            
            
            }

        }


        /// <summary>
        /// Overwrites the model in place, IsResolved included, so a null on the DTO clears a
        /// resolved flag already stored on the model.
        /// </summary>
        public override void MapToModel(SendgridLogDTO dto, SendgridLog model)
        {

            model.ID = dto.ID;
            model.LogUniqueID = dto.LogUniqueID;
            model.SendgridXMessageID = dto.SendgridXMessageID;
            model.SendgridUniqueID = dto.SendgridUniqueID;
            model.FromEmail = dto.FromEmail;
            model.FromName = dto.FromName;
            model.DateEmailSent = dto.DateEmailSent;
            model.Subject = dto.Subject;
            model.ToEmail = dto.ToEmail;
            model.MessageContentUrl = dto.MessageContentUrl;
            model.CanResend = dto.CanResend;
            model.IsResolved = dto.IsResolved;
            model.LastMessageStatus = dto.LastMessageStatus;
            model.AttemptCount = dto.AttemptCount;
            model.AcademyID = dto.AcademyID;
            model.ForUserID = dto.ForUserID;
        }
    }
}
