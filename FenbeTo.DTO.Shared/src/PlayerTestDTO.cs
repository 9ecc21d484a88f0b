/*
 * Moves player test results between the PlayerTest entity and PlayerTestDTO. SelectorExpression
 * projects all ten fields one to one and MapToModel writes the same ten back, so a round trip
 * leaves the entity unchanged.
 */
using System;
using System.Linq.Expressions;
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;

namespace FenbeTo.DTO.Shared
{
    public class PlayerTestDTO
    {
     
        public int ID { get; set; }
        
        /// <summary>
        /// Held as a string, unlike the integer ID of the test row itself.
        /// </summary>
        public string PlayerID { get; set; }

        public DateTime DateTested { get; set; }

        public string PlayerPerformance { get; set; }

        public string CoachPerformance { get; set; }

        public string PlayerImprovement { get; set; }

        public string CoachImprovement { get; set; }

        public string PlayerMethods { get; set; }

        public string CoachRecommendations { get; set; }

        /// <summary>
        /// Nullable, so a test need not belong to a history; null passes through both directions
        /// unchanged.
        /// </summary>
        public int? HistoryID { get; set; }
    }

    public class PlayerTestMapper :
        MapperBase<PlayerTest, PlayerTestDTO> 
    {
        public override Expression<Func<PlayerTest, PlayerTestDTO>> SelectorExpression => p => new PlayerTestDTO
        {

            ID = p.ID,
        PlayerID = p.PlayerID,
        DateTested = p.DateTested,
        PlayerPerformance = p.PlayerPerformance,
        CoachPerformance = p.CoachPerformance,
        PlayerImprovement = p.PlayerImprovement,
        CoachImprovement = p.CoachImprovement,
        PlayerMethods = p.PlayerMethods,
        CoachRecommendations = p.CoachRecommendations,
        HistoryID = p.HistoryID
        };

        /// <summary>
        /// Overwrites every field of the model, ID included, so a DTO built by hand must carry
        /// every value that should stay.
        /// </summary>
        public override void MapToModel(PlayerTestDTO dto, PlayerTest model)
        {
            model.ID = dto.ID;
            model.PlayerID = dto.PlayerID;
            model.DateTested = dto.DateTested;
            model.PlayerPerformance = dto.PlayerPerformance;
            model.CoachPerformance = dto.CoachPerformance;
            model.PlayerImprovement = dto.PlayerImprovement;
            model.CoachImprovement = dto.CoachImprovement;
            model.PlayerMethods = dto.PlayerMethods;
            model.CoachRecommendations = dto.CoachRecommendations;
            model.HistoryID = dto.HistoryID;
        }
    }
}
