/*
 * Holds property names as string constants for change notifications, so callers pass a named
 * constant instead of a typed literal. Each value comes from nameof on the constant itself, so it
 * equals the constant's own name: Accel holds the text "Accel". nameof ties the value to the
 * constant and not to any DTO property. Renaming a DTO property therefore leaves its constant
 * unchanged, and notifications that use that constant still carry the old name.
 */
namespace FenbeTo.Core
{
    /// <summary>Property names passed to change notifications.</summary>
    public static class PropertyNameConstants
    {
        /// <summary>
        /// Because these are const, each value is copied into every calling assembly at compile
        /// time, so changing one means rebuilding those callers too.
        /// </summary>
        public const string Accel = nameof(Accel);
        public const string AssistID = nameof(AssistID);
        public const string AttendanceCount = nameof(AttendanceCount);
        public const string AvgHR = nameof(AvgHR);
        public const string AvgSpeed = nameof(AvgSpeed);
        public const string CardGoalType = nameof(CardGoalType);
        public const string Count = nameof(Count);
        public const string CurrentPage = nameof(CurrentPage);
        public const string Decel = nameof(Decel);
        public const string DistanceKM = nameof(DistanceKM);
        public const string FieldZones = nameof(FieldZones);
        public const string ID = nameof(ID);
        public const string Image = nameof(Image);
        public const string IsRunning = nameof(IsRunning);
        public const string MatchID = nameof(MatchID);
        public const string MaxHR = nameof(MaxHR);
        public const string MaxSpeed = nameof(MaxSpeed);
        public const string MinHR = nameof(MinHR);
        public const string Name = nameof(Name);
        public const string NumberOfSessions = nameof(NumberOfSessions);
        public const string Player = nameof(Player);
        public const string PlayerID = nameof(PlayerID);
        public const string PlayerName = nameof(PlayerName);
        public const string PlayerShirt = nameof(PlayerShirt);
        public const string PlayerTimer = nameof(PlayerTimer);
        public const string Pod = nameof(Pod);
        public const string Result = nameof(Result);
        public const string ResultID = nameof(ResultID);
        public const string SpeedRanges = nameof(SpeedRanges);
        public const string SprintResults = nameof(SprintResults);
        public const string Sprints = nameof(Sprints);
        public const string StartTime = nameof(StartTime);
        public const string TestID = nameof(TestID);
        public const string TimeOfEvent = nameof(TimeOfEvent);
        public const string TimeTaken = nameof(TimeTaken);
        public const string TotalPages = nameof(TotalPages);
        public const string WhereClause = nameof(WhereClause);
    }
}
