/*
 * Converts between GamificationHistory models and GamificationHistoryDTO. SelectorExpression is an
 * expression tree that a query's Select can use to build DTOs from models. MapToModel copies DTO
 * values back onto an existing model.
 */
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace FenbeTo.DTO.Shared
{
	public class GamificationHistoryMapper : MapperBase<GamificationHistory, GamificationHistoryDTO>
	{
		public override Expression<Func<GamificationHistory, GamificationHistoryDTO>> SelectorExpression
		{
			get
			{
				// The count is computed from the related PlayerGamification rows rather than taken
				// from a stored field.
				return p => new GamificationHistoryDTO()
				{
					PlayerGamificationCount = p.PlayerGamification.AsQueryable().Count(),
					ID = p.ID,
					Name = p.Name,
					SquadID = p.SquadID,
					DateStarted = p.DateStarted,
					DateEnded = p.DateEnded,
					AuthorID = p.AuthorID,
					EndedByID = p.EndedByID
				};
			}
		}

		public override void MapToModel(GamificationHistoryDTO dto, GamificationHistory model)
		{
			// Copies every mapped field except PlayerGamificationCount, which is derived. ID is
			// overwritten as well.
			model.ID = dto.ID;
			model.Name = dto.Name;
			model.SquadID = dto.SquadID;
			model.DateStarted = dto.DateStarted;
			model.DateEnded = dto.DateEnded;
			model.AuthorID = dto.AuthorID;
			model.EndedByID = dto.EndedByID;
		}
	}
}
