/*
 * Converts between GKResponse and GKResponseDTO. SelectorExpression is an expression tree, so a
 * LINQ provider can translate the projection, and MapToModel copies both fields back onto an
 * existing model.
 */
using System;
using System.Linq.Expressions;
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;

namespace FenbeTo.DTO.Shared
{
  public class GKResponseMapper : MapperBase<GKResponse, GKResponseDTO>
  {
    public override Expression<Func<GKResponse, GKResponseDTO>> SelectorExpression
    {
      get
      {
        return p => new GKResponseDTO()
        {
        ID = p.ID,
        Name = p.Name
        };
      }
    }

    public override void MapToModel(GKResponseDTO dto, GKResponse model)
    {
        model.ID = dto.ID;
        model.Name = dto.Name;
    }
  }
  }
