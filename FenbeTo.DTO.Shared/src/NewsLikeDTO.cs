/*
 * Converts between NewsLikes records and a flat NewsLikeDTO with the same four fields. The
 * selector projects records into DTOs, and MapToModel copies a DTO's values back onto an existing
 * record.
 */
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using System;
using System.Linq.Expressions;

namespace FenbeTo.DTO.Shared
{
    public class NewsLikeDTO
    {
        public int ID { get; set; }
        public int NewsID { get; set; }
        public string UserID { get; set; }
        public DateTime DateLiked { get; set; }
    }

    public class NewsLikeMapper : MapperBase<NewsLikes, NewsLikeDTO>
    {
        /// <summary>
        /// This is returned as an expression tree rather than a delegate, so it can be passed to a
        /// query provider's Select or compiled to run in memory.
        /// </summary>
        public override Expression<System.Func<NewsLikes, NewsLikeDTO>> SelectorExpression
        {
            get
            {
                return p => new NewsLikeDTO
                {
                    ID = p.ID,
                    NewsID = p.NewsID,
                    UserID = p.UserID,
                    DateLiked = p.DateLiked,
                };
            }
        }

        public override void MapToModel(NewsLikeDTO dto, NewsLikes model)
        {
            model.ID = dto.ID;
            model.NewsID = dto.NewsID;
            model.UserID = dto.UserID;
            model.DateLiked = dto.DateLiked;
        }
    }

}
