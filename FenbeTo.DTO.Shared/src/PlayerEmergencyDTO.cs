/*
 * Moves a player's emergency, medical, school and contact details between a PlayersInfo record and
 * PlayerEmergencyDTO. The selector copies every DTO field straight from the record, with no
 * navigation access. MapToModel assigns only the fields it lists, and any model field it does not
 * assign keeps its existing value.
 */
using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using System;
using System.Linq.Expressions;

namespace FenbeTo.DTO.Shared
{
    /// <summary>
    /// The contact and medical fields are plain strings with no format checks here, so any text,
    /// null or empty value passes through unchanged.
    /// </summary>
    public class PlayerEmergencyDTO
    {
        public int ID { get; set; }
        public string UserID { get; set; }
        /// <summary>
        /// Mobile numbers are kept as strings, which preserves leading zeros and plus signs.
        /// </summary>
        public string FathersMobile { get; set; }
        public string MothersMobile { get; set; }
        public string SchoolYear { get; set; }
        public string SchoolDetails { get; set; }
        public string DoctorsName { get; set; }
        public string SurgeryName { get; set; }
        public string SurgeryAddress { get; set; }
        public string SurgeryTelephone { get; set; }
        public string Illness { get; set; }
        public string Allergies { get; set; }
        public string BoneFractures { get; set; }
        public string OtherConditions { get; set; }
        public string FirstContactName { get; set; }
        public string FirstContactNumber { get; set; }
        public string SecondContactName { get; set; }
        public string SecondContactNumber { get; set; }
        public string ThirdContactName { get; set; }
        public string ThirdContactNumber { get; set; }

        /// <summary>
        /// This is nullable, so the DTO can carry "no position" as null instead of a default of 0.
        /// </summary>
        public int? PositionID { get; set; }
        public string FathersEmailAddress { get; set; }
        public string MothersEmailAddress { get; set; }
        public string PreferredPosition { get; set; }
    }

    public class PlayerEmergencyMapper : MapperBase<PlayersInfo, PlayerEmergencyDTO>
    {
        public override Expression<System.Func<PlayersInfo, PlayerEmergencyDTO>> SelectorExpression
        {
            get
            {
                // The expression tree contains only direct member copies with no related records,
                // so it needs no null checks whether it is translated by a query provider or
                // compiled and run.
                return p => new PlayerEmergencyDTO
                {
                    ID = p.ID,
                    UserID = p.UserID,
                    FathersMobile = p.FathersMobile,
                    MothersMobile = p.MothersMobile,
                    SchoolYear = p.SchoolYear,
                    SchoolDetails = p.SchoolDetails,
                    DoctorsName = p.DoctorsName,
                    SurgeryName = p.SurgeryName,
                    SurgeryAddress = p.SurgeryAddress,
                    SurgeryTelephone = p.SurgeryTelephone,
                    Illness = p.Illness,
                    Allergies = p.Allergies,
                    BoneFractures = p.BoneFractures,
                    OtherConditions = p.OtherConditions,
                    FirstContactName = p.FirstContactName,
                    FirstContactNumber = p.FirstContactNumber,
                    SecondContactName = p.SecondContactName,
                    SecondContactNumber = p.SecondContactNumber,
                    ThirdContactName = p.ThirdContactName,
                    ThirdContactNumber = p.ThirdContactNumber,

                    PositionID = p.PositionID,
                    FathersEmailAddress = p.FathersEmailAddress,
                    MothersEmailAddress = p.MothersEmailAddress,
                    PreferredPosition = p.PreferredPosition
                };
            }
        }

        /// <summary>
        /// Overwrites each listed model field with the DTO value, nulls included, so an empty DTO
        /// field clears that field on the record. The model's ID is replaced by the DTO's ID as
        /// well.
        /// </summary>
        public override void MapToModel(PlayerEmergencyDTO dto, PlayersInfo model)
        {
            model.ID = dto.ID;
            model.UserID = dto.UserID;
            model.FathersMobile = dto.FathersMobile;
            model.MothersMobile = dto.MothersMobile;
            model.SchoolYear = dto.SchoolYear;
            model.SchoolDetails = dto.SchoolDetails;
            model.DoctorsName = dto.DoctorsName;
            model.SurgeryName = dto.SurgeryName;
            model.SurgeryAddress = dto.SurgeryAddress;
            model.SurgeryTelephone = dto.SurgeryTelephone;
            model.Illness = dto.Illness;
            model.Allergies = dto.Allergies;
            model.BoneFractures = dto.BoneFractures;
            model.OtherConditions = dto.OtherConditions;
            model.FirstContactName = dto.FirstContactName;
            model.FirstContactNumber = dto.FirstContactNumber;
            model.SecondContactName = dto.SecondContactName;
            model.SecondContactNumber = dto.SecondContactNumber;
            model.ThirdContactName = dto.ThirdContactName;
            model.ThirdContactNumber = dto.ThirdContactNumber;
        }
    }
}
