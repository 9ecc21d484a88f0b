/*
 * Holds one activity plan together with a flattened copy of the activity it refers to, with plan
 * fields first and Activity-prefixed fields after them. Every property reads its private backing
 * field directly and writes through SetProperty inherited from BaseDTO, passing the field by
 * reference, so any behaviour on assignment lives in that base method. The class has no
 * constructor or logic, so a new instance holds 0 for int fields, false for bool, null for strings
 * and nullable types, and DateTime.MinValue for ActivityDateCreated.
 */
using System;

namespace FenbeTo.DTO.Shared
{
    public class ActivityPlan_TDTO : BaseDTO
    {
        /// <summary>
        /// Stored separately from ActivityEditable, and nothing in this class keeps the two flags
        /// in step, so each must be set on its own.
        /// </summary>
        bool _isEditable;
        public bool IsEditable { get => _isEditable; set => SetProperty(ref _isEditable, value); }

        /// <summary>
        /// Nullable, so it has three states: null stays distinct from an explicit false.
        /// </summary>
        bool? _isWarmUp;
        public bool? IsWarmUp { get => _isWarmUp; set => SetProperty(ref _isWarmUp, value); }

        string _warmUp;
        public string WarmUp { get => _warmUp; set => SetProperty(ref _warmUp, value); }

        string _coolDown;
        public string CoolDown { get => _coolDown; set => SetProperty(ref _coolDown, value); }

        /// <summary>
        /// Independent of ActivityAnimationGif further down; setting one leaves the other
        /// unchanged.
        /// </summary>
        string _animationGif;
        public string AnimationGif { get => _animationGif; set => SetProperty(ref _animationGif, value); }

        /// <summary>
        /// Non-nullable, so an unassigned ID reads as 0 and cannot be told apart from a real 0.
        /// </summary>
        int _id;
        public int ID { get => _id; set => SetProperty(ref _id, value); }

        int _activityID;
        public int ActivityID { get => _activityID; set => SetProperty(ref _activityID, value); }

        int _languageID;
        public int LanguageID { get => _languageID; set => SetProperty(ref _languageID, value); }

        string _name;
        public string Name { get => _name; set => SetProperty(ref _name, value); }

        string _activityName;
        public string ActivityName { get => _activityName; set => SetProperty(ref _activityName, value); }

        string _needs;
        public string Needs { get => _needs; set => SetProperty(ref _needs, value); }

        string _equipmentNeeds;
        public string EquipmentNeeds { get => _equipmentNeeds; set => SetProperty(ref _equipmentNeeds, value); }

        string _healthAndSafetyIssues;
        public string HealthAndSafetyIssues { get => _healthAndSafetyIssues; set => SetProperty(ref _healthAndSafetyIssues, value); }

        string _organisation;
        public string Organisation { get => _organisation; set => SetProperty(ref _organisation, value); }

        string _detail;
        public string Detail { get => _detail; set => SetProperty(ref _detail, value); }

        string _keyCoachingPoints;
        public string KeyCoachingPoints { get => _keyCoachingPoints; set => SetProperty(ref _keyCoachingPoints, value); }



        string _activityPracticeURL;
        public string ActivityPracticeURL { get => _activityPracticeURL; set => SetProperty(ref _activityPracticeURL, value); }

        /// <summary>
        /// Nullable ints here and for the player count and subcategory let null mean no value,
        /// unlike ActivityAgeGroupID, which reads 0 when never set.
        /// </summary>
        int? _activityAbilityLevel;
        public int? ActivityAbilityLevel { get => _activityAbilityLevel; set => SetProperty(ref _activityAbilityLevel, value); }

        int _activityAgeGroupID;
        public int ActivityAgeGroupID { get => _activityAgeGroupID; set => SetProperty(ref _activityAgeGroupID, value); }

        int? _activityNumberOfPlayers;
        public int? ActivityNumberOfPlayers { get => _activityNumberOfPlayers; set => SetProperty(ref _activityNumberOfPlayers, value); }

        string _activityAuthorID;
        public string ActivityAuthorID { get => _activityAuthorID; set => SetProperty(ref _activityAuthorID, value); }

        /// <summary>
        /// A DateTime is a value type, so an unassigned creation date reads as DateTime.MinValue
        /// rather than null.
        /// </summary>
        DateTime _activityDateCreated;
        public DateTime ActivityDateCreated { get => _activityDateCreated; set => SetProperty(ref _activityDateCreated, value); }

        int _activityAvailability;
        public int ActivityAvailability { get => _activityAvailability; set => SetProperty(ref _activityAvailability, value); }

        int? _activitySessionSubCategoryID;
        public int? ActivitySessionSubCategoryID { get => _activitySessionSubCategoryID; set => SetProperty(ref _activitySessionSubCategoryID, value); }

        /// <summary>
        /// Nullable like IsWarmUp, so callers must handle null as well as true and false.
        /// </summary>
        bool? _activityIsActive;
        public bool? ActivityIsActive { get => _activityIsActive; set => SetProperty(ref _activityIsActive, value); }

        bool _activityEditable;
        public bool ActivityEditable { get => _activityEditable; set => SetProperty(ref _activityEditable, value); }

        int _activityAcademyID;
        public int ActivityAcademyID { get => _activityAcademyID; set => SetProperty(ref _activityAcademyID, value); }

        string _activityVideoLink;
        public string ActivityVideoLink { get => _activityVideoLink; set => SetProperty(ref _activityVideoLink, value); }

        string _activityAnimationUrl;
        public string ActivityAnimationUrl { get => _activityAnimationUrl; set => SetProperty(ref _activityAnimationUrl, value); }

        string _activityAnimationGif;
        public string ActivityAnimationGif { get => _activityAnimationGif; set => SetProperty(ref _activityAnimationGif, value); }

        string _activityConfigureToken;
        public string ActivityConfigureToken { get => _activityConfigureToken; set => SetProperty(ref _activityConfigureToken, value); }

        /// <summary>
        /// The author's first and last names are kept apart from ActivityAuthorID; this class never
        /// derives one from the other, so they can disagree if set separately.
        /// </summary>
        string _activityAuthorFirstName;
        public string ActivityAuthorFirstName { get => _activityAuthorFirstName; set => SetProperty(ref _activityAuthorFirstName, value); }

        string _activityAuthorLastName;
        public string ActivityAuthorLastName { get => _activityAuthorLastName; set => SetProperty(ref _activityAuthorLastName, value); }
    }
}
