/*
 * Converts stored SendgridHookEvent entities to SendgridHookEventDTO and back, field for field.
 * The selector is an expression tree, so when it is passed to a queryable Select it can become a
 * column projection rather than loading whole entities. MapToModel writes the same nineteen fields
 * in place on an entity the caller already holds.
 */
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using System;
using System.Linq.Expressions;

namespace FenbeTo.DTO.Shared
{
    public class SendgridHookEventMapper : MapperBase<SendgridHookEvent, SendgridHookEventDTO>
    {
        public override Expression<Func<SendgridHookEvent, SendgridHookEventDTO>> SelectorExpression
        {

            get {

                // TimeStamp is copied as the same string in both directions, with no parsing.
                return p => new SendgridHookEventDTO
                {
                    ID = p.ID,
                    SendgridLogID = p.SendgridLogID,
                    Email = p.Email,
                    TimeStamp = p.TimeStamp,
                    Event = p.Event,
                    SmtpID = p.SmtpID,
                    UserAgent = p.UserAgent,
                    IP = p.IP,
                    SGventID = p.SGventID,
                    SGMessageID = p.SGMessageID,
                    Reason = p.Reason,
                    Status = p.Status,
                    Response = p.Response,
                    Tls = p.Tls,
                    Url = p.Url,
                    Category = p.Category,
                    Attempt = p.Attempt,
                    Type = p.Type,
                    DateReceived = p.DateReceived

                  
                };
            
            
            }

        }


        /// <summary>
        /// Copies into the given model without creating one, so the DTO's ID and SendgridLogID
        /// replace the model's. A DTO deserialized from a payload that lacks those keys carries 0
        /// for both.
        /// </summary>
        public override void MapToModel(SendgridHookEventDTO dto, SendgridHookEvent model)
        {

            model.ID = dto.ID;
            model.SendgridLogID = dto.SendgridLogID;
            model.Email = dto.Email;
            model.TimeStamp = dto.TimeStamp;
            model.Event = dto.Event;
            model.SmtpID = dto.SmtpID;
            model.UserAgent = dto.UserAgent;
            model.IP = dto.IP;
            model.SGventID = dto.SGventID;
            model.SGMessageID = dto.SGMessageID;
            model.Reason = dto.Reason;
            model.Status = dto.Status;
            model.Response = dto.Response;
            model.Tls = dto.Tls;
            model.Url = dto.Url;
            model.Category = dto.Category;
            model.Attempt = dto.Attempt;
            model.Type = dto.Type;
            model.DateReceived = dto.DateReceived;

        }
    }
}
