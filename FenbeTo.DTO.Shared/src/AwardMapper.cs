/*
 * Maps Award models to AwardDTO through a selector expression and copies all seven values from a
 * DTO back onto an existing Award.
 */
using System;
using System.Linq.Expressions;
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;

namespace FenbeTo.DTO.Shared
{
    public class AwardMapper : MapperBase<Award, AwardDTO>
    {
        public override Expression<Func<Award, AwardDTO>> SelectorExpression
        {
            get
            {
                // The initialiser runs AwardDTO's setters, so building a DTO raises a notification
                // for each non-default value; a zero ID or null icon raises nothing.
                return p => new AwardDTO()
                {
                    ID = p.ID,
                    MinimumValue = p.MinimumValue,
                    MaximumValue = p.MaximumValue,
                    IconV1 = p.IconV1,
                    IconV2 = p.IconV2,
                    PlaceholderIcon = p.PlaceholderIcon,
                    GamificationCategoryID = p.GamificationCategoryID
                };
            }
        }

        public override void MapToModel(AwardDTO dto, Award model)
        {
            model.ID = dto.ID;
            model.MinimumValue = dto.MinimumValue;
            model.MaximumValue = dto.MaximumValue;
            model.IconV1 = dto.IconV1;
            model.IconV2 = dto.IconV2;
            model.PlaceholderIcon = dto.PlaceholderIcon;
            model.GamificationCategoryID = dto.GamificationCategoryID;
        }
    }
}
