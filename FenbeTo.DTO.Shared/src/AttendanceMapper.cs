/*
 * Maps Attendance records to AttendanceDTO through a selector expression and writes all five DTO
 * values back onto an existing Attendance.
 */
using System;
using System.Linq.Expressions;
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;

namespace FenbeTo.DTO.Shared
{
    public class AttendanceMapper : MapperBase<Attendance, AttendanceDTO>
    {
        public override Expression<Func<Attendance, AttendanceDTO>> SelectorExpression
        {
            get
            {
                return p => new AttendanceDTO(){ 
               ID=p.ID,
               SessionID=p.SessionID,
               PlayerID=p.PlayerID,
               IsPresent=p.IsPresent,
               AbsentReason=p.AbsentReason

           };
            }
        }

        /// <summary>
        /// Unlike the attendance key mapper, this overwrites the model's ID and SessionID as well,
        /// so a DTO carrying ID 0 sets the model's ID to 0.
        /// </summary>
        public override void MapToModel(AttendanceDTO dto, Attendance model)
        {
           
               model.ID=dto.ID;
               model.SessionID=dto.SessionID;
               model.PlayerID=dto.PlayerID;
               model.IsPresent=dto.IsPresent;
               model.AbsentReason=dto.AbsentReason;


        }
    }
}
