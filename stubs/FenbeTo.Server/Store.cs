// Stand-in for the app server's database: an in-memory store seeded from seed.json beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using FenbeTo.DTO.Core;
using FenbeTo.DTO.Shared;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FenbeTo.Server
{
    public class User
    {
        public string Id, UserName, Email, Password, FirstName, LastName, Image, Mobile, HomeTel, Qualifications;
        public DateTime? DateOfBirth;
        public DateTime JoinDate;
        public int AcademyID, LanguageID = 1, UniqueReference;
        public int? PositionID;
        public bool IsActive = true, IsPublicProfile = true;
        public List<string> Roles = new List<string>();
        public List<int> Squads = new List<int>();
        public PlayerEmergencyDTO Emergency;
        public string Name => FirstName + " " + LastName;
        public bool Is(string role) => Roles.Contains(role);
    }

    // Store rows that also are replies: a superset of the app's AlertRecord, LocationRecord, GroupRecord and
    // TestCategoryRecord (the app ignores the extra fields).
    public class AlertRecord
    {
        public int ID, AcademyID, Priority = 1, RecordID, Category;
        public string RecipientID, RecipientFirstName, RecipientLastName, RecipientImageURL, Name, Image, Text;
        public bool ParentCanSee, IsResolved;
        public DateTime DateCreated;
    }
    public class LocationRecord { public int ID, AcademyID; public string Name, Description, Address, LongitudeLatitude; public bool IsActive = true, IsDeleted; }
    public class GroupRecord { public int ID; public string Name, AdminID, IconURL; public int? SquadID; public DateTime DateCreated; public bool IsActive = true, IsDeleted, IsDeletable = true; }
    public class TestCategoryRecord { public int ID, NumberOfTakes = 1; public string Name, Image, TestCalculation; public bool RequireTimer, IsReverse; public double AllowedMinimum, AllowedMaximum; }
    public class Device { public string RegistrationId, Platform, Handle, UserID; }

    // Rows of link tables and server-only records.
    public class GamificationCategory { public int ID; public string Name, Image; }
    public class Grading { public int ID, MinimumValue, MaximumValue; public string Name, Icon; }
    public class ParentLink { public int ID; public string ParentID, PlayerID, VerificationCode; public bool IsActive; public DateTime? ExpiryDate; }
    public class Rsvp { public int EventID; public string UserID; public bool IsAttending; }
    public class LineUp { public int MatchID; public string PlayerID; }
    public class MatchStat { public int MatchID, Minute; public string Type, PlayerID, AssistID, AuthorID; }
    public class Block { public string BlockerID, BlockedID; }
    public class Friendship { public int ID, FriendshipStatusID = 1; public string RequestingFriendID, RequestedFriendID; }
    public class GroupMember { public int GroupID; public string UserID; }
    public class PreparedPractice { public int SessionID, ActivityID, Order; }
    public class SharedSession { public int SessionID; public string SharedWithID, SharedByID; }
    public class TestResult { public int HistoryID, TestID; public string PlayerID; public double? Result1, Result2, Result3; }
    public class ProfileResult { public int ID, HistoryID, SubCategoryID, Value, SquadID; public string PlayerID, AuthorID; public DateTime DateTested; }
    public class Registration
    {
        public int ID, AcademyID, SquadID;
        public int? PositionID;
        public string Kind, UserName, FirstName, LastName, Email, Mobile, Qualifications;
        public DateTime? DateOfBirth;
        public PlayerEmergencyDTO Emergency;
    }
    public class Place { public string PlaceId, Name, Address; public double Lat, Lng; }
    public class Upload { public int ID, SquadID, LocationID; public string Name; public DateTime Date; public bool IsMatch; }
    public class PodData
    {
        public int UploadID, Period, Pod, Accel, Decel, Sprints;
        public string PlayerID, Shirt;
        public double DistanceKM, MaxSpeed, AvgSpeed, MinHR, AvgHR, MaxHR;
        public List<FieldZonesDTO> Zones = new List<FieldZonesDTO>();
        public List<SpeedRangesDTO> Speeds = new List<SpeedRangesDTO>();
        public List<SprintResultsDTO> SprintList = new List<SprintResultsDTO>();
    }
    public class Token { public string Access, Refresh, UserID; public DateTime Expires; }
    public class OutboxItem { public int id; public string to, registrationId, userId; public DateTime sent; public Dictionary<string, string> data; }

    public partial class Store
    {
        public static readonly object Lock = new object();

        public List<AcademyDTO> Academies;
        public Dictionary<string, List<string>> RolePermissions;
        public List<User> Users;
        public List<ParentLink> ParentLinks;
        public List<SquadDTO> Squads;
        public List<LocationRecord> Locations;
        public List<Place> Places;
        public List<SessionCategory_TDTO> PracticeTypes;
        public List<ActivityPlan_TDTO> Practices;
        public List<IncidentType_TDTO> IncidentTypes;
        public List<AwardDTO> Awards;
        public List<TestCategoryRecord> TestCategories;
        public List<Position_TDTO> Positions;
        public List<GamificationCategory> GamificationCategories;
        public List<GamificationSubCategory_TDTO> GamificationSubCategories;
        public List<Grading> Gradings;
        public List<NewsArticleDTO> News;
        public List<NewsCommentDTO> Comments;
        public List<NewsLikeDTO> Likes;
        public List<ReportedPostDTO> Reports = new List<ReportedPostDTO>();
        public List<Block> Blocks = new List<Block>();
        public List<EventDTO> Events;
        public List<Rsvp> Rsvps;
        public List<MatchDTO> Matches;
        public List<LineUp> LineUps;
        public List<MatchStat> MatchStats;
        public List<MatchProcessedReportDTO> MatchReports;
        public List<PreparedSessionDTO> PreparedSessions;
        public List<PreparedPractice> PreparedPractices;
        public List<SharedSession> SharedSessions;
        public List<DeliveredSessionDTO> DeliveredSessions;
        public List<AttendanceDTO> Attendance;
        public List<IncidentDTO> Incidents = new List<IncidentDTO>();
        public List<PlayerAwardDTO> PlayerAwards;
        public List<AlertRecord> Alerts;
        public List<Friendship> Friendships;
        public List<GroupRecord> Groups;
        public List<GroupMember> GroupMembers;
        public List<MessageDTO> Messages = new List<MessageDTO>();
        public List<InvoiceDTO> Invoices;
        public List<InvoiceRecipientDTO> Payments;
        public List<PhysicalTestingHistoryDTO> PhysicalHistories;
        public List<TestResult> TestResults;
        public List<PlayerTestDTO> Appraisals;
        public List<GamificationHistoryDTO> ProfileHistories;
        public List<ProfileResult> ProfileResults;
        public List<QuestionnaireHistoryDTO> QuestionnaireHistories;
        public List<SupportDTO> Support = new List<SupportDTO>();
        public List<Upload> Uploads;
        public List<PodData> PodData;
        public List<Registration> Registrations = new List<Registration>();
        public List<Device> Devices = new List<Device>();
        public List<OutboxItem> Outbox = new List<OutboxItem>();
        public List<Token> Tokens = new List<Token>();
        // Messages waiting for a recipient who is not connected to the hub: (user id, message).
        public List<(string, MessageDTO)> Undelivered = new List<(string, MessageDTO)>();

        // Loads seed.json; every date in it is moved by the days between its "Anchor" and today, so
        // "next week's match" stays next week whenever the server starts.
        public static Store Load(string path)
        {
            var root = JObject.Load(new JsonTextReader(new StringReader(File.ReadAllText(path))) { DateParseHandling = DateParseHandling.None });
            var shift = DateTime.UtcNow.Date - DateTime.Parse((string)root["Anchor"], null, System.Globalization.DateTimeStyles.AdjustToUniversal).Date;
            foreach (var v in root.Descendants().OfType<JValue>().Where(v => v.Type == JTokenType.String && Regex.IsMatch((string)v, @"^\d{4}-\d\d-\d\dT")).ToList())
                v.Value = DateTime.Parse((string)v, null, System.Globalization.DateTimeStyles.AdjustToUniversal).Add(shift).ToString("yyyy-MM-ddTHH:mm:ssZ");
            return JsonConvert.DeserializeObject<Store>(root.ToString(), J.ReadSettings);
        }

        public static int Next<T>(IEnumerable<T> rows, Func<T, int> id) => rows.Any() ? rows.Max(id) + 1 : 1;

        public User U(string id) => id == null ? null : Users.FirstOrDefault(u => u.Id == id);
        public AcademyDTO Academy(int id) => Academies.FirstOrDefault(a => a.ID == id);
        public SquadDTO Squad(int? id) => Squads.FirstOrDefault(s => s.ID == id);
        public LocationRecord Location(int? id) => Locations.FirstOrDefault(l => l.ID == id);
        public bool IsDirector(User u) => u.Is(UserGroup.AcademyDirector);
        public List<string> Permissions(User u) => u.Roles.SelectMany(r => RolePermissions.TryGetValue(r, out var p) ? p : new List<string>()).Distinct().ToList();
        public bool Can(User u, string permission) => Permissions(u).Contains(permission);

        public IEnumerable<User> Children(User parent, bool activeOnly = true) =>
            ParentLinks.Where(l => l.ParentID == parent.Id && (l.IsActive || !activeOnly)).Select(l => U(l.PlayerID)).Where(p => p != null);

        // Squads a user may see: the academy's for a director (or ViewAllSquads), the children's for a parent,
        // else the squads the user plays in or coaches.
        public List<int> SquadsOf(User u)
        {
            if (IsDirector(u) || Can(u, Permission.ViewAllSquads)) return Squads.Where(s => s.AcademyID == u.AcademyID && !s.IsDeleted).Select(s => s.ID).ToList();
            if (u.Is(UserGroup.Parent)) return Children(u).SelectMany(c => c.Squads).Distinct().ToList();
            return u.Squads.ToList();
        }
        public IEnumerable<User> PlayersOf(int squadID) => Users.Where(u => u.Is(UserGroup.Player) && u.Squads.Contains(squadID));
        public IEnumerable<User> CoachesOf(int squadID) => Users.Where(u => u.Is(UserGroup.Coach) && u.Squads.Contains(squadID));
        public IEnumerable<User> Directors(int academyID) => Users.Where(u => u.AcademyID == academyID && IsDirector(u));
        // The people who may act for a player: the player and the linked parents.
        public IEnumerable<string> PlayerAndParents(string playerID) =>
            new[] { playerID }.Concat(ParentLinks.Where(l => l.PlayerID == playerID && l.IsActive).Select(l => l.ParentID));
        public bool CanSeePlayer(User me, User player) =>
            player != null && player.AcademyID == me.AcademyID &&
            (me.Id == player.Id || IsDirector(me) || Can(me, Permission.ViewAllPlayers) || me.Is(UserGroup.Coach) ||
             ParentLinks.Any(l => l.ParentID == me.Id && l.PlayerID == player.Id && l.IsActive));

        public ApplicationUserDTO Dto(User u) => u == null ? null : new ApplicationUserDTO
        {
            Id = u.Id, Email = u.Email, FirstName = u.FirstName, LastName = u.LastName, JoinDate = u.JoinDate, mobileNumber = u.Mobile,
            UserName = u.UserName, homeTel = u.HomeTel, dateOfBirth = u.DateOfBirth, clubUniqueRef = u.UniqueReference, AcademyID = u.AcademyID,
            LanguageID = u.LanguageID, userImage = u.Image, IsActive = u.IsActive, isDeleted = false, IsPublicProfile = u.IsPublicProfile,
            pushEnabled = Devices.Any(d => d.UserID == u.Id && d.Handle != null)
        };

        public SquadDTO Fill(SquadDTO s)
        {
            s.PlayerCount = PlayersOf(s.ID).Count();
            s.CoachCount = CoachesOf(s.ID).Count();
            return s;
        }

        public EventDTO Fill(EventDTO e, User me)
        {
            var a = U(e.AuthorID); var s = Squad(e.SquadID); var l = Location(e.LocationID);
            e.AuthorFirstName = a?.FirstName; e.AuthorLastName = a?.LastName; e.AuthorImageURL = a?.Image;
            e.SquadName = s?.Name; e.SquadDescription = s?.Description;
            e.LocationName = l?.Name; e.LocationDescription = l?.Description; e.LocationAddress = l?.Address; e.LocationLongitudeLatitude = l?.LongitudeLatitude;
            e.IsMatch = e.MatchID != null;
            e.IsAttending = Rsvps.FirstOrDefault(r => r.EventID == e.ID && r.UserID == me.Id)?.IsAttending;
            var m = Matches.FirstOrDefault(x => x.ID == e.MatchID);
            if (m != null)
            {
                e.MatchSquadID = m.SquadID; e.MatchStartDateTime = m.StartDateTime; e.MatchEndDateTime = m.EndDateTime; e.MatchLocation = m.Location;
                e.MatchOpponentName = m.OpponentName; e.MatchGoals = m.Goals; e.MatchOpponentGoals = m.OpponentGoals; e.MatchNumberOfCards = m.NumberOfCards;
                e.MatchRefereeName = m.RefereeName; e.MatchReport = m.Report; e.MatchCaptain = m.Captain; e.MatchIsHome = m.IsHome;
                e.MatchReportURL = m.ReportURL; e.MatchManOfTheMatchID = m.ManOfTheMatchID;
                e.MatchUsesStatsApp = MatchReports.Any(r => r.MatchPeriodMatchID == m.ID);
            }
            return e;
        }

        public MatchDTO Fill(MatchDTO m)
        {
            var a = U(m.AuthorID);
            m.MatchID = m.ID; m.AuthorFirstName = a?.FirstName; m.AuthorLastName = a?.LastName; m.AuthorImageURL = a?.Image; m.SquadName = Squad(m.SquadID)?.Name;
            return m;
        }

        public NewsArticleDTO Fill(NewsArticleDTO n, string baseUrl)
        {
            var a = U(n.AuthorID);
            n.AuthorFirstName = a?.FirstName; n.AuthorLastName = a?.LastName; n.AuthorImageURL = a?.Image;
            n.CommentCount = Comments.Count(c => c.NewsID == n.ID && !c.IsDeleted);
            n.LikeCount = Likes.Count(l => l.NewsID == n.ID);
            n.ShareLink = $"{baseUrl}/news/{n.ID}";
            return n;
        }

        public NewsCommentDTO Fill(NewsCommentDTO c)
        {
            var a = U(c.AuthorID);
            c.AuthorFirstName = a?.FirstName; c.AuthorLastName = a?.LastName; c.AuthorImageURL = a?.Image;
            return c;
        }

        public PreparedSessionDTO Fill(PreparedSessionDTO p)
        {
            var a = U(p.AuthorID);
            p.AuthorFirstName = a?.FirstName; p.AuthorLastName = a?.LastName; p.AuthorImageURL = a?.Image;
            return p;
        }

        public DeliveredSessionDTO Fill(DeliveredSessionDTO d)
        {
            var a = U(d.AuthorID); var l = Location(d.LocationID);
            d.AuthorFirstName = a?.FirstName; d.AuthorLastName = a?.LastName; d.AuthorImageURL = a?.Image; d.SquadName = Squad(d.SquadID)?.Name;
            d.LocationName = l?.Name; d.LocationAddress = l?.Address; d.LocationLongitudeLatitude = l?.LongitudeLatitude;
            d.AttendanceCount = Attendance.Count(x => x.SessionID == d.ID && x.IsPresent);
            return d;
        }

        public ActivityPlan_TDTO Fill(ActivityPlan_TDTO p)
        {
            var a = U(p.ActivityAuthorID);
            p.ActivityAuthorFirstName = a?.FirstName; p.ActivityAuthorLastName = a?.LastName; p.ActivityName = p.Name;
            return p;
        }

        public InvoiceDTO Fill(InvoiceDTO i)
        {
            var s = Squad(i.SquadID);
            i.SquadName = s?.Name; i.SquadDescription = s?.Description;
            return i;
        }

        public InvoiceRecipientDTO Fill(InvoiceRecipientDTO p)
        {
            var i = Invoices.First(x => x.ID == p.InvoiceID); var r = U(p.RecipientID);
            p.InvoiceName = i.Name; p.InvoiceShortDescription = i.ShortDescription; p.InvoiceNotes = i.Notes; p.InvoiceAmount = i.Amount;
            p.InvoiceIsActive = i.IsActive; p.InvoiceAuthorID = i.AuthorID; p.InvoiceDateCreated = i.DateCreated; p.InvoiceNumberOfDaysDue = i.NumberOfDaysDue;
            p.InvoiceAcademyID = i.AcademyID; p.InvoiceIsRecurring = i.IsRecurring; p.InvoiceLengthInMonths = i.LengthInMonths;
            p.InvoiceDayOfTheMonth = i.DayOfTheMonth; p.InvoiceEntireSquad = i.EntireSquad; p.InvoiceSquadID = i.SquadID;
            p.RecipientFirstName = r?.FirstName; p.RecipientLastName = r?.LastName; p.RecipientImageURL = r?.Image;
            return p;
        }

        public AlertRecord Fill(AlertRecord a)
        {
            var r = U(a.RecipientID);
            a.RecipientFirstName = r?.FirstName; a.RecipientLastName = r?.LastName; a.RecipientImageURL = r?.Image;
            return a;
        }

        public void AddAlert(string recipientID, int category, int recordID, string name, string image, string text, bool parentCanSee)
        {
            var r = U(recipientID);
            Alerts.Add(new AlertRecord
            {
                ID = Next(Alerts, x => x.ID), AcademyID = r?.AcademyID ?? 0, RecipientID = recipientID, Category = category, RecordID = recordID,
                Name = name, Image = image, Text = text, ParentCanSee = parentCanSee, DateCreated = DateTime.UtcNow
            });
        }
        public void ResolveAlerts(int category, int recordID) { foreach (var a in Alerts.Where(a => a.Category == category && a.RecordID == recordID)) a.IsResolved = true; }

        // What the push sender would send: one FCM data message {"message": NotificationDTO as JSON} for each
        // device the user registered. NotType travels as the enum member's name.
        public void Push(IEnumerable<string> userIDs, string notType, string userName, string text, string squadName = null, bool isGroup = false, int messageID = 0)
        {
            foreach (var uid in userIDs.Distinct())
            {
                var u = U(uid);
                if (u == null) continue;
                var body = new JObject
                {
                    ["NotificationType"] = notType, ["UserName"] = userName, ["SquadName"] = squadName, ["AcademyName"] = Academy(u.AcademyID)?.Name,
                    ["IsGroupMessage"] = isGroup, ["MessageID"] = messageID == 0 ? Outbox.Count + 1 : messageID, ["MessageText"] = text, ["NotType"] = notType
                }.ToString(Formatting.None);
                foreach (var d in Devices.Where(d => d.UserID == uid && !string.IsNullOrEmpty(d.Handle)))
                    Outbox.Add(new OutboxItem { id = Outbox.Count + 1, to = d.Handle, registrationId = d.RegistrationId, userId = uid, sent = DateTime.UtcNow, data = new Dictionary<string, string> { ["message"] = body } });
            }
        }
    }

    public static class J
    {
        public static readonly JsonSerializerSettings WriteSettings = new JsonSerializerSettings
        { DateTimeZoneHandling = DateTimeZoneHandling.Utc, ReferenceLoopHandling = ReferenceLoopHandling.Ignore };
        // Lenient reading: a member that does not fit (e.g. an enum name this build lacks) is skipped, not fatal.
        public static readonly JsonSerializerSettings ReadSettings = new JsonSerializerSettings
        { DateTimeZoneHandling = DateTimeZoneHandling.Utc, Error = (s, e) => { if (e.ErrorContext.Member != null) e.ErrorContext.Handled = true; } };
        public static string Write(object o) => JsonConvert.SerializeObject(o, WriteSettings);
        public static T Read<T>(string text)
        {
            try { return string.IsNullOrWhiteSpace(text) ? default : JsonConvert.DeserializeObject<T>(text, ReadSettings); }
            catch (JsonException) { return default; }
        }
    }
}
