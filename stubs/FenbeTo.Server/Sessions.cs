// Stand-in for the app server's session, practice, incident, award and squad-testing calls.
using System;
using System.Collections.Generic;
using System.Linq;
using FenbeTo.DTO.Core;
using FenbeTo.DTO.Shared;
using Microsoft.AspNetCore.Builder;
using static FenbeTo.Server.Program;

namespace FenbeTo.Server
{
    public static class Sessions
    {
        static bool Blank(string s) => string.IsNullOrWhiteSpace(s);
        static bool Staff(Ctx c) => c.S.IsDirector(c.Me) || c.Me.Is(UserGroup.Coach);

        // {sessionID} of a prepared session: the author's, or shared with the caller (when not authorOnly).
        static PreparedSessionDTO Prepared(Ctx c, bool authorOnly, int id = 0)
        {
            var p = c.S.PreparedSessions.FirstOrDefault(x => x.ID == (id == 0 ? c.I("sessionID") : id) && x.IsActive != false);
            if (p == null) return null;
            if (p.AuthorID == c.Me.Id) return p;
            return !authorOnly && (c.S.SharedSessions.Any(s => s.SessionID == p.ID && s.SharedWithID == c.Me.Id) ||
                                   c.S.IsDirector(c.Me) && c.S.U(p.AuthorID)?.AcademyID == c.Me.AcademyID) ? p : null;
        }
        // {sessionID} of a delivered session of a squad the caller can see.
        static DeliveredSessionDTO Delivered(Ctx c) =>
            c.S.DeliveredSessions.FirstOrDefault(d => d.ID == c.I("sessionID") && (d.AuthorID == c.Me.Id || c.S.SquadsOf(c.Me).Contains(d.SquadID)));
        static List<ActivityPlan_TDTO> PracticesOf(Store s, int sessionID) =>
            s.PreparedPractices.Where(p => p.SessionID == sessionID).OrderBy(p => p.Order)
                .Select(p => s.Practices.FirstOrDefault(a => a.ActivityID == p.ActivityID)).Where(a => a != null).Select(s.Fill).ToList();
        static IEnumerable<ActivityPlan_TDTO> Library(Ctx c) =>
            c.S.Practices.Where(p => (p.ActivityAcademyID == c.Me.AcademyID || p.ActivityAcademyID == 0) && p.ActivityIsActive != false);

        public static void Map(WebApplication app)
        {
            app.On("GET", "/api/sessions", c => c.S.PreparedSessions.Where(p => p.AuthorID == c.Me.Id && p.IsActive != false).OrderByDescending(p => p.DateCreated).Select(c.S.Fill).ToList());
            app.On("GET", "/api/sessions/shared", c => c.S.SharedSessions.Where(s => s.SharedWithID == c.Me.Id).Select(s => Prepared(c, false, s.SessionID))
                .Where(p => p != null).Distinct().Select(c.S.Fill).ToList());
            app.On("GET", "/api/sessions/{sessionID:int}", c => Prepared(c, false) is PreparedSessionDTO p ? c.S.Fill(p) : Fail(404));
            app.On("POST", "/api/sessions", c =>
            {
                var b = c.Body<PreparedSessionDTO>();
                if (b == null || Blank(b.Name)) return Fail(400);
                if (!Staff(c)) return Fail(403);
                var p = new PreparedSessionDTO
                {
                    ID = Store.Next(c.S.PreparedSessions, x => x.ID), Name = b.Name.Trim(), WarmUp = b.WarmUp, CoolDown = b.CoolDown, IsWarmUp = b.IsWarmUp,
                    DateCreated = DateTime.UtcNow, AuthorID = c.Me.Id, IsActive = true
                };
                c.S.PreparedSessions.Add(p);
                return c.S.Fill(p);
            });
            app.On("PUT", "/api/sessions/{sessionID:int}", c =>
            {
                var p = Prepared(c, true); var b = c.Body<PreparedSessionDTO>();
                if (p == null || b == null) return Fail(404);
                if (!Blank(b.Name)) p.Name = b.Name.Trim();
                if (b.WarmUp != null) p.WarmUp = b.WarmUp;
                if (b.CoolDown != null) p.CoolDown = b.CoolDown;
                if (b.IsWarmUp != null) p.IsWarmUp = b.IsWarmUp;
                return c.S.Fill(p);
            });
            // true = deleted.
            app.On("DELETE", "/api/sessions/{sessionID:int}", c =>
            {
                var p = Prepared(c, true);
                if (p == null) return false;
                p.IsActive = false;
                c.S.SharedSessions.RemoveAll(s => s.SessionID == p.ID);
                return true;
            });
            app.On("GET", "/api/sessions/{sessionID:int}/practices", c => Prepared(c, false) is PreparedSessionDTO p ? PracticesOf(c.S, p.ID) : Fail(404));
            // Empty reply = added; a JSON string = why not.
            app.On("POST", "/api/sessions/{sessionID:int}/practice/{practiceID:int}", c =>
            {
                var p = Prepared(c, true); var practice = Library(c).FirstOrDefault(a => a.ActivityID == c.I("practiceID"));
                if (p == null) return Fail(404, "The session was not found.");
                if (practice == null) return Fail(404, "The practice was not found.");
                if (c.S.PreparedPractices.Any(x => x.SessionID == p.ID && x.ActivityID == practice.ActivityID)) return Fail(409, "The practice is already in this session.");
                c.S.PreparedPractices.Add(new PreparedPractice { SessionID = p.ID, ActivityID = practice.ActivityID, Order = c.S.PreparedPractices.Where(x => x.SessionID == p.ID).Select(x => x.Order).DefaultIfEmpty(0).Max() + 1 });
                return null;
            });
            app.On("DELETE", "/api/sessions/{sessionID:int}/practice/{practiceID:int}", c =>
            {
                var p = Prepared(c, true);
                if (p == null) return Fail(404, "The session was not found.");
                return c.S.PreparedPractices.RemoveAll(x => x.SessionID == p.ID && x.ActivityID == c.I("practiceID")) > 0 ? null : Fail(404, "The practice is not in this session.");
            });
            // Body = coach ids; true = shared.
            app.On("POST", "/api/sessions/{sessionID:int}/share", c =>
            {
                var p = Prepared(c, true); var ids = c.Body<List<string>>();
                var coaches = (ids ?? new List<string>()).Select(c.S.U).Where(u => u != null && u != c.Me && u.AcademyID == c.Me.AcademyID && u.Is(UserGroup.Coach)).ToList();
                if (p == null || coaches.Count == 0) return false;
                foreach (var u in coaches.Where(u => !c.S.SharedSessions.Any(s => s.SessionID == p.ID && s.SharedWithID == u.Id)))
                    c.S.SharedSessions.Add(new SharedSession { SessionID = p.ID, SharedWithID = u.Id, SharedByID = c.Me.Id });
                return true;
            });
            app.On("GET", "/api/sessions/{sessionID:int}/keycoachingpoints", c =>
                Prepared(c, false) is PreparedSessionDTO p ? PracticesOf(c.S, p.ID).Select(a => a.KeyCoachingPoints).ToList() : Fail(404));

            app.On("POST", "/api/sessions/deliver", c =>
            {
                var b = c.Body<DeliveredSessionDTO>();
                if (b == null) return Fail(400);
                if (!Staff(c) || !c.S.SquadsOf(c.Me).Contains(b.SquadID)) return Fail(403);
                var loc = c.S.Location(b.LocationID); var prep = b.PreparedSessionID == null ? null : Prepared(c, false, b.PreparedSessionID.Value);
                if (loc?.AcademyID != c.Me.AcademyID || b.PreparedSessionID != null && prep == null) return Fail(400);
                var now = DateTime.UtcNow;
                var d = new DeliveredSessionDTO
                {
                    ID = Store.Next(c.S.DeliveredSessions, x => x.ID), Name = Blank(b.Name) ? prep?.Name ?? "Session" : b.Name, SquadID = b.SquadID, LocationID = loc.ID,
                    DateCreated = now, DeliveryDate = now, AuthorID = c.Me.Id, ManagerID = c.Me.Id, WarmUp = b.WarmUp ?? prep?.WarmUp, CoolDown = b.CoolDown ?? prep?.CoolDown,
                    HealthIssues = b.HealthIssues, PreparedSessionID = prep?.ID
                };
                c.S.DeliveredSessions.Add(d);
                c.S.AddAlert(c.Me.Id, (int)AlertCategory.InSession, d.ID, d.Name, null, "Session in progress with " + c.S.Squad(d.SquadID)?.Name, false);
                return c.S.Fill(d);
            });
            app.On("GET", "/api/sessions/deliver/{sessionID:int}", c => Delivered(c) is DeliveredSessionDTO d ? c.S.Fill(d) : Fail(404));
            app.On("GET", "/api/sessions/delivered", c =>
            {
                var all = c.S.IsDirector(c.Me) || c.S.Can(c.Me, Permission.ViewAllSessions);
                var squads = c.S.SquadsOf(c.Me);
                return c.S.DeliveredSessions.Where(d => d.AuthorID == c.Me.Id || all && squads.Contains(d.SquadID)).OrderByDescending(d => d.DeliveryDate).Select(c.S.Fill).ToList();
            });
            app.On("GET", "/api/sessions/{sessionID:int}/attendance", c => Delivered(c) is DeliveredSessionDTO d
                ? c.S.Attendance.Where(a => a.SessionID == d.ID && a.IsPresent).Select(a => c.S.Dto(c.S.U(a.PlayerID))).Where(u => u != null).ToList()
                : Fail(404));
            // Body = ids of the players present; every other squad player is marked absent.
            app.On("POST", "/api/sessions/{sessionID:int}/attendance", c =>
            {
                var d = Delivered(c); var ids = c.Body<List<string>>();
                if (d == null || ids == null) return Fail(404, "The session was not found.");
                if (!Staff(c)) return Fail(403, "Only coaches record attendance.");
                var players = c.S.PlayersOf(d.SquadID).Select(p => p.Id).Union(ids.Where(id => c.S.U(id)?.Is(UserGroup.Player) == true)).ToList();
                foreach (var pid in players)
                {
                    var a = c.S.Attendance.FirstOrDefault(x => x.SessionID == d.ID && x.PlayerID == pid);
                    if (a == null) c.S.Attendance.Add(a = new AttendanceDTO { ID = Store.Next(c.S.Attendance, x => x.ID), SessionID = d.ID, PlayerID = pid });
                    a.IsPresent = ids.Contains(pid);
                }
                return $"{players.Count(ids.Contains)} of {players.Count} present";
            });
            app.On("POST", "/api/sessions/{sessionID:int}/incident", c =>
            {
                var d = Delivered(c); var b = c.Body<IncidentDTO>();
                var player = c.S.U(b?.PlayerID); var type = c.S.IncidentTypes.FirstOrDefault(t => t.IncidentTypeID == b?.IncidentTypeID);
                if (d == null || b == null || player?.AcademyID != c.Me.AcademyID || type == null || Blank(b.Description)) return Fail(400);
                if (!Staff(c)) return Fail(403);
                var i = new IncidentDTO
                {
                    ID = Store.Next(c.S.Incidents, x => x.ID), IncidentTypeID = type.IncidentTypeID, IncidentDate = b.IncidentDate == default ? DateTime.UtcNow : b.IncidentDate,
                    Description = b.Description, AcademyID = c.Me.AcademyID, ReportedByID = c.Me.Id, PlayerID = player.Id, SessionID = d.ID,
                    IncidentTypeName = type.Name, IncidentTypeDocumentURL = type.InformationURL, IncidentTypeDocumentAvailable = type.IncidentTypeDocumentAvailable,
                    PlayerFirstName = player.FirstName, PlayerLastName = player.LastName, PlayerImageURL = player.Image,
                    ReporterFirstName = c.Me.FirstName, ReporterLastName = c.Me.LastName, ReporterImageURL = c.Me.Image
                };
                c.S.Incidents.Add(i);
                return i;
            });
            app.On("GET", "/api/sessions/v2/{sessionID:int}/keycoachingpoints", c => Delivered(c) is DeliveredSessionDTO d
                ? PracticesOf(c.S, d.PreparedSessionID ?? 0).Select(a => new SessionKeyCoachingPointDTO
                { KeyCoachingPoint = a.KeyCoachingPoints, AnimationUrl = a.ActivityAnimationUrl, VideoLink = a.ActivityVideoLink, AnimationGif = a.ActivityAnimationGif ?? a.AnimationGif, PracticeUrl = a.ActivityPracticeURL }).ToList()
                : Fail(404));
            app.On("POST", "/api/awards/assign/{sessionID:int}", c =>
            {
                var d = Delivered(c); var b = c.Body<PlayerAwardDTO>();
                if (d == null || b == null || c.S.U(b.PlayerID)?.Is(UserGroup.Player) != true || !c.S.Awards.Any(a => a.ID == b.AwardID)) return Fail(400);
                if (!Staff(c)) return Fail(403);
                var pa = new PlayerAwardDTO { ID = Store.Next(c.S.PlayerAwards, x => x.ID), PlayerID = b.PlayerID, AwardID = b.AwardID, SquadID = b.SquadID != 0 ? b.SquadID : d.SquadID, DateAssigned = DateTime.UtcNow, CoachComment = b.CoachComment };
                c.S.PlayerAwards.Add(pa);
                return pa;
            });

            // Practice library: 0 = no filter.
            app.On("GET", "/api/practices", c => Library(c).Where(p => (c.QI("sessionSubCategoryID") == 0 || p.ActivitySessionSubCategoryID == c.QI("sessionSubCategoryID")) &&
                                                                      (c.QI("ageGroupID") == 0 || p.ActivityAgeGroupID == c.QI("ageGroupID"))).Select(c.S.Fill).ToList());
            app.On("GET", "/api/practices/sessioncategory/{categoryID:int}", c =>
            {
                var subs = c.S.PracticeTypes.Where(t => t.SessionCategoryID == c.I("categoryID")).SelectMany(t => t.SessionCategorySessionSubCategory).Select(s => s.ID).ToList();
                return Library(c).Where(p => p.ActivitySessionSubCategoryID != null && subs.Contains(p.ActivitySessionSubCategoryID.Value)).Select(c.S.Fill).ToList();
            });
            app.On("GET", "/api/practices/types", c => c.S.PracticeTypes);
            app.On("GET", "/api/incidents/types", c => c.S.IncidentTypes);

            // Physical testing: {resultID} is the take (1..NumberOfTakes → Result1..3).
            app.On("GET", "/api/physicaltesting/{historyID:int}/{testID:int}/{resultID:int}", c =>
            {
                var h = c.S.PhysicalHistories.FirstOrDefault(x => x.ID == c.I("historyID") && c.S.SquadsOf(c.Me).Contains(x.SquadID));
                if (h == null) return Fail(404);
                return c.S.TestResults.Where(r => r.HistoryID == h.ID && r.TestID == c.I("testID")).Select(r => (r, v: Take(r, c.I("resultID"))))
                    .Where(x => x.v != null).Select(x => new PhysicalTestResultDTO { PlayerID = x.r.PlayerID, Result = x.v.Value, ResultID = c.I("resultID"), TestID = x.r.TestID }).ToList();
            });
            app.On("POST", "/api/physicaltesting/{historyID:int}/{testID:int}/{resultID:int}", c =>
            {
                var h = c.S.PhysicalHistories.FirstOrDefault(x => x.ID == c.I("historyID") && c.S.SquadsOf(c.Me).Contains(x.SquadID));
                var test = c.S.TestCategories.FirstOrDefault(t => t.ID == c.I("testID")); var take = c.I("resultID"); var rows = c.Body<List<PhysicalTestResultDTO>>();
                if (h == null || h.DateEnded != null || test == null || take < 1 || take > Math.Min(3, test.NumberOfTakes) || rows == null || !Staff(c)) return false;
                var squad = c.S.PlayersOf(h.SquadID).Select(p => p.Id).ToHashSet();
                foreach (var row in rows.Where(r => squad.Contains(r.PlayerID)))
                {
                    var r = c.S.TestResults.FirstOrDefault(x => x.HistoryID == h.ID && x.TestID == test.ID && x.PlayerID == row.PlayerID);
                    if (r == null) c.S.TestResults.Add(r = new TestResult { HistoryID = h.ID, TestID = test.ID, PlayerID = row.PlayerID });
                    if (take == 1) r.Result1 = row.Result; else if (take == 2) r.Result2 = row.Result; else r.Result3 = row.Result;
                }
                return true;
            });
            // Profile testing: scores 0..10 per gamification sub-category; PreviousScore from the squad's earlier history.
            app.On("GET", "/api/profiletesting/{historyID:int}/{playerID}", c =>
            {
                var h = c.S.ProfileHistories.FirstOrDefault(x => x.ID == c.I("historyID") && c.S.SquadsOf(c.Me).Contains(x.SquadID));
                if (h == null) return Fail(404);
                var earlier = c.S.ProfileHistories.Where(x => x.DateStarted < h.DateStarted).Select(x => x.ID).ToHashSet();
                return c.S.ProfileResults.Where(r => r.HistoryID == h.ID && r.PlayerID == c.R("playerID")).Select(r => new ProfileTestResultDTO
                {
                    PlayerID = r.PlayerID, Score = r.Value, GamificationSubCategoryID = r.SubCategoryID,
                    PreviousScore = c.S.ProfileResults.Where(p => earlier.Contains(p.HistoryID) && p.PlayerID == r.PlayerID && p.SubCategoryID == r.SubCategoryID)
                        .OrderByDescending(p => p.DateTested).Select(p => p.Value).FirstOrDefault()
                }).ToList();
            });
            app.On("POST", "/api/profiletesting/{historyID:int}/{playerID}", c =>
            {
                var h = c.S.ProfileHistories.FirstOrDefault(x => x.ID == c.I("historyID") && c.S.SquadsOf(c.Me).Contains(x.SquadID));
                var player = c.S.U(c.R("playerID")); var rows = c.Body<List<ProfileTestResultDTO>>();
                if (h == null || h.DateEnded != null || player == null || !player.Squads.Contains(h.SquadID) || rows == null || !Staff(c)) return false;
                foreach (var row in rows.Where(r => c.S.GamificationSubCategories.Any(s => s.GamificationSubCategoryID == r.GamificationSubCategoryID)))
                {
                    var r = c.S.ProfileResults.FirstOrDefault(x => x.HistoryID == h.ID && x.PlayerID == player.Id && x.SubCategoryID == row.GamificationSubCategoryID);
                    if (r == null) c.S.ProfileResults.Add(r = new ProfileResult { ID = Store.Next(c.S.ProfileResults, x => x.ID), HistoryID = h.ID, PlayerID = player.Id, SubCategoryID = row.GamificationSubCategoryID, SquadID = h.SquadID });
                    r.Value = Math.Clamp(row.Score, 0, 10); r.AuthorID = c.Me.Id; r.DateTested = DateTime.UtcNow;
                }
                return true;
            });
        }

        public static double? Take(TestResult r, int take) => take == 1 ? r.Result1 : take == 2 ? r.Result2 : take == 3 ? r.Result3 : null;
    }
}
