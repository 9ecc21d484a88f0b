using System.Globalization;
using System.Resources;

namespace FenbeTo.Mobile.Resources
{
    /// <summary>
    /// Typed access to the strings in AppResources.resx; one property per key.
    /// </summary>
    public class AppResources
    {
        static ResourceManager resourceManager;

        public static ResourceManager ResourceManager =>
            resourceManager ??= new ResourceManager("FenbeTo.Mobile.Resources.AppResources", typeof(AppResources).Assembly);

        /// <summary>
        /// The culture the strings are looked up in; null means the thread's UI culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        public static string AcademyDoesntExist => ResourceManager.GetString("AcademyDoesntExist", Culture);
        public static string Accel4 => ResourceManager.GetString("Accel4", Culture);
        public static string Accept => ResourceManager.GetString("Accept", Culture);
        public static string AccessExpired => ResourceManager.GetString("AccessExpired", Culture);
        public static string Add => ResourceManager.GetString("Add", Culture);
        public static string Address => ResourceManager.GetString("Address", Culture);
        public static string Alerts => ResourceManager.GetString("Alerts", Culture);
        public static string Amount => ResourceManager.GetString("Amount", Culture);
        public static string AreYouA => ResourceManager.GetString("AreYouA", Culture);
        public static string Attendance => ResourceManager.GetString("Attendance", Culture);
        public static string Attended => ResourceManager.GetString("Attended", Culture);
        public static string AverageSpeed => ResourceManager.GetString("AverageSpeed", Culture);
        public static string Awaiting => ResourceManager.GetString("Awaiting", Culture);
        public static string Awards => ResourceManager.GetString("Awards", Culture);
        public static string Cancel => ResourceManager.GetString("Cancel", Culture);
        public static string ChangeEmail => ResourceManager.GetString("ChangeEmail", Culture);
        public static string ChangePassword => ResourceManager.GetString("ChangePassword", Culture);
        public static string ChangePicture => ResourceManager.GetString("ChangePicture", Culture);
        public static string ChargeAutomatically => ResourceManager.GetString("ChargeAutomatically", Culture);
        public static string Coach => ResourceManager.GetString("Coach", Culture);
        public static string Coaches => ResourceManager.GetString("Coaches", Culture);
        public static string Comments => ResourceManager.GetString("Comments", Culture);
        public static string ConfirmPassword => ResourceManager.GetString("ConfirmPassword", Culture);
        public static string Continue => ResourceManager.GetString("Continue", Culture);
        public static string CoolDown => ResourceManager.GetString("CoolDown", Culture);
        public static string CreateGroup => ResourceManager.GetString("CreateGroup", Culture);
        public static string Deccel4 => ResourceManager.GetString("Deccel4", Culture);
        public static string Decline => ResourceManager.GetString("Decline", Culture);
        public static string Delete => ResourceManager.GetString("Delete", Culture);
        public static string Deleted => ResourceManager.GetString("Deleted", Culture);
        public static string Deliver => ResourceManager.GetString("Deliver", Culture);
        public static string Delivered => ResourceManager.GetString("Delivered", Culture);
        public static string Description => ResourceManager.GetString("Description", Culture);
        public static string Detail => ResourceManager.GetString("Detail", Culture);
        public static string DistanceKm => ResourceManager.GetString("DistanceKm", Culture);
        public static string DistanceM => ResourceManager.GetString("DistanceM", Culture);
        public static string DistancePerSprint => ResourceManager.GetString("DistancePerSprint", Culture);
        public static string DistancePerZone => ResourceManager.GetString("DistancePerZone", Culture);
        public static string Duration => ResourceManager.GetString("Duration", Culture);
        public static string Edit => ResourceManager.GetString("Edit", Culture);
        public static string Email => ResourceManager.GetString("Email", Culture);
        public static string EndSession => ResourceManager.GetString("EndSession", Culture);
        public static string Enter => ResourceManager.GetString("Enter", Culture);
        public static string EnterAcademyCode => ResourceManager.GetString("EnterAcademyCode", Culture);
        public static string EquipmentNeeds => ResourceManager.GetString("EquipmentNeeds", Culture);
        public static string Error => ResourceManager.GetString("Error", Culture);
        public static string EventType => ResourceManager.GetString("EventType", Culture);
        public static string Events => ResourceManager.GetString("Events", Culture);
        public static string Failed => ResourceManager.GetString("Failed", Culture);
        public static string FieldRequired => ResourceManager.GetString("FieldRequired", Culture);
        public static string Fill => ResourceManager.GetString("Fill", Culture);
        public static string FitnessTracker => ResourceManager.GetString("FitnessTracker", Culture);
        public static string FriendRequest => ResourceManager.GetString("FriendRequest", Culture);
        public static string Friends => ResourceManager.GetString("Friends", Culture);
        public static string FriendsAndGroups => ResourceManager.GetString("FriendsAndGroups", Culture);
        public static string Going => ResourceManager.GetString("Going", Culture);
        public static string HaveAlert => ResourceManager.GetString("HaveAlert", Culture);
        public static string HealthIssues => ResourceManager.GetString("HealthIssues", Culture);
        public static string Help => ResourceManager.GetString("Help", Culture);
        public static string Home => ResourceManager.GetString("Home", Culture);
        public static string InvalidFormat => ResourceManager.GetString("InvalidFormat", Culture);
        public static string InvoiceNotModified => ResourceManager.GetString("InvoiceNotModified", Culture);
        public static string Invoices => ResourceManager.GetString("Invoices", Culture);
        public static string KeyCoachingPoint => ResourceManager.GetString("KeyCoachingPoint", Culture);
        public static string Loading => ResourceManager.GetString("Loading", Culture);
        public static string Locations => ResourceManager.GetString("Locations", Culture);
        public static string Login => ResourceManager.GetString("Login", Culture);
        public static string Logout => ResourceManager.GetString("Logout", Culture);
        public static string ManageList => ResourceManager.GetString("ManageList", Culture);
        public static string MarkPaid => ResourceManager.GetString("MarkPaid", Culture);
        public static string Matches => ResourceManager.GetString("Matches", Culture);
        public static string MaxSpeed => ResourceManager.GetString("MaxSpeed", Culture);
        public static string Message => ResourceManager.GetString("Message", Culture);
        public static string Messages => ResourceManager.GetString("Messages", Culture);
        public static string Minutes => ResourceManager.GetString("Minutes", Culture);
        public static string More => ResourceManager.GetString("More", Culture);
        public static string Name => ResourceManager.GetString("Name", Culture);
        public static string NewContact => ResourceManager.GetString("NewContact", Culture);
        public static string NewGroup => ResourceManager.GetString("NewGroup", Culture);
        public static string NewPassword => ResourceManager.GetString("NewPassword", Culture);
        public static string No => ResourceManager.GetString("No", Culture);
        public static string NoPermission => ResourceManager.GetString("NoPermission", Culture);
        public static string NotAttended => ResourceManager.GetString("NotAttended", Culture);
        public static string NotGoing => ResourceManager.GetString("NotGoing", Culture);
        public static string Notes => ResourceManager.GetString("Notes", Culture);
        public static string Of => ResourceManager.GetString("Of", Culture);
        public static string OpenVideo => ResourceManager.GetString("OpenVideo", Culture);
        public static string Opponent => ResourceManager.GetString("Opponent", Culture);
        public static string Organisation => ResourceManager.GetString("Organisation", Culture);
        public static string OutstandingPayment => ResourceManager.GetString("OutstandingPayment", Culture);
        public static string OverallCapabilities => ResourceManager.GetString("OverallCapabilities", Culture);
        public static string Overview => ResourceManager.GetString("Overview", Culture);
        public static string Paid => ResourceManager.GetString("Paid", Culture);
        public static string Parent => ResourceManager.GetString("Parent", Culture);
        public static string ParentCode => ResourceManager.GetString("ParentCode", Culture);
        public static string Parents => ResourceManager.GetString("Parents", Culture);
        public static string Password => ResourceManager.GetString("Password", Culture);
        public static string Pay => ResourceManager.GetString("Pay", Culture);
        public static string Payments => ResourceManager.GetString("Payments", Culture);
        public static string Pending => ResourceManager.GetString("Pending", Culture);
        public static string Period => ResourceManager.GetString("Period", Culture);
        public static string PeriodXOfY => ResourceManager.GetString("PeriodXOfY", Culture);
        public static string PhysicalTest => ResourceManager.GetString("PhysicalTest", Culture);
        public static string PhysicalTesting => ResourceManager.GetString("PhysicalTesting", Culture);
        public static string Player => ResourceManager.GetString("Player", Culture);
        public static string PlayerCode => ResourceManager.GetString("PlayerCode", Culture);
        public static string Players => ResourceManager.GetString("Players", Culture);
        public static string PleaseWait => ResourceManager.GetString("PleaseWait", Culture);
        public static string PoundSign => ResourceManager.GetString("PoundSign", Culture);
        public static string Practices => ResourceManager.GetString("Practices", Culture);
        public static string Prepared => ResourceManager.GetString("Prepared", Culture);
        public static string Profile => ResourceManager.GetString("Profile", Culture);
        public static string PsychometricAnalysis => ResourceManager.GetString("PsychometricAnalysis", Culture);
        public static string QuestionnaireFill => ResourceManager.GetString("QuestionnaireFill", Culture);
        public static string Report => ResourceManager.GetString("Report", Culture);
        public static string Reported => ResourceManager.GetString("Reported", Culture);
        public static string Response24Hour => ResourceManager.GetString("Response24Hour", Culture);
        public static string Save => ResourceManager.GetString("Save", Culture);
        public static string Saved => ResourceManager.GetString("Saved", Culture);
        public static string Search => ResourceManager.GetString("Search", Culture);
        public static string SearchFriend => ResourceManager.GetString("SearchFriend", Culture);
        public static string Sending => ResourceManager.GetString("Sending", Culture);
        public static string Sent => ResourceManager.GetString("Sent", Culture);
        public static string SessionRunning => ResourceManager.GetString("SessionRunning", Culture);
        public static string Sessions => ResourceManager.GetString("Sessions", Culture);
        public static string SetTime => ResourceManager.GetString("SetTime", Culture);
        public static string Settings => ResourceManager.GetString("Settings", Culture);
        public static string Share => ResourceManager.GetString("Share", Culture);
        public static string Shared => ResourceManager.GetString("Shared", Culture);
        public static string SignUp => ResourceManager.GetString("SignUp", Culture);
        public static string Sprints => ResourceManager.GetString("Sprints", Culture);
        public static string SquadMissing => ResourceManager.GetString("SquadMissing", Culture);
        public static string Squads => ResourceManager.GetString("Squads", Culture);
        public static string StartDate => ResourceManager.GetString("StartDate", Culture);
        public static string StartTime => ResourceManager.GetString("StartTime", Culture);
        public static string StatisticsPerSpeedRange => ResourceManager.GetString("StatisticsPerSpeedRange", Culture);
        public static string Stats => ResourceManager.GetString("Stats", Culture);
        public static string Subject => ResourceManager.GetString("Subject", Culture);
        public static string Submit => ResourceManager.GetString("Submit", Culture);
        public static string Summary => ResourceManager.GetString("Summary", Culture);
        public static string Time => ResourceManager.GetString("Time", Culture);
        public static string Username => ResourceManager.GetString("Username", Culture);
        public static string VerifyParentCode => ResourceManager.GetString("VerifyParentCode", Culture);
        public static string VerifyPlayerCode => ResourceManager.GetString("VerifyPlayerCode", Culture);
        public static string Video => ResourceManager.GetString("Video", Culture);
        public static string WarmUp => ResourceManager.GetString("WarmUp", Culture);
        public static string WhatsBuzzing => ResourceManager.GetString("WhatsBuzzing", Culture);
        public static string Yes => ResourceManager.GetString("Yes", Culture);
        public static string YourAcademyIs => ResourceManager.GetString("YourAcademyIs", Culture);
        public static string ZoneFormat => ResourceManager.GetString("ZoneFormat", Culture);
        public static string @for => ResourceManager.GetString("for", Culture);
        public static string isThisCorrect => ResourceManager.GetString("isThisCorrect", Culture);
    }
}
