/*
 * Holds a coach's emergency contact, qualifications and an optional ManagerID, which is nullable
 * and so may be absent.
 */
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using System.Linq.Expressions;

namespace FenbeTo.DTO.Shared
{
    public class CoachInformationDTO
    {
        public int ID { get; set; }
        public string UserID { get; set; }
        public string EmergencyName { get; set; }
        public string EmergencyNumber { get; set; }
        public string Qualifications { get; set; }
        public int? ManagerID { get; set; }
    }
}
