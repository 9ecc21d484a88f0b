// Stand-in for the app server's player, parent, squad, coach, location, friend, group, invoice and payment calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using FenbeTo.Core.Extensions;
using FenbeTo.DTO.Core;
using FenbeTo.DTO.Shared;
using Microsoft.AspNetCore.Builder;
using static FenbeTo.Server.Program;

namespace FenbeTo.Server
{
    public static class People
    {
        static bool Blank(string s) => string.IsNullOrWhiteSpace(s);
        static bool Staff(Ctx c) => c.S.IsDirector(c.Me) || c.Me.Is(UserGroup.Coach);
        static User Player(Ctx c) { var p = c.S.U(c.R("playerID")); return p != null && p.Is(UserGroup.Player) && c.S.CanSeePlayer(c.Me, p) ? p : null; }
        static List<int> SquadFilter(Ctx c, User p) => c.I("squadID") == 0 ? p.Squads : p.Squads.Where(s => s == c.I("squadID")).ToList();
        static SquadDTO VisibleSquad(Ctx c) => c.S.SquadsOf(c.Me).Contains(c.I("squadID")) ? c.S.Squad(c.I("squadID")) : null;

        // The player's latest score (0..10) per gamification sub-category in the given squads.
        static List<ProfileResult> LatestProfile(Store s, User p, List<int> squads) =>
            s.ProfileResults.Where(r => r.PlayerID == p.Id && squads.Contains(r.SquadID)).GroupBy(r => r.SubCategoryID)
                .Select(g => g.OrderByDescending(r => r.DateTested).ThenByDescending(r => r.ID).First()).ToList();
        // A payment as its payer sees it: an unpaid one carries the address where the card service would take it.
        static InvoiceRecipientDTO Bill(Ctx c, InvoiceRecipientDTO p)
        {
            c.S.Fill(p).StripeInvoiceURL = p.Status == InvoiceState.Pending ? $"{c.Base}/pay/{p.ID}" : null;
            return p;
        }
        static double Percent(IEnumerable<int> scores) => scores.Any() ? Math.Round(scores.Average() * 10, 1) : 0;

        public static void Map(WebApplication app)
        {
            // Parent: linked players (pending ones too); coach: squad players; director / ViewAllPlayers: the academy's.
            app.On("GET", "/api/players", c =>
            {
                if (c.Me.Is(UserGroup.Parent))
                    return c.S.ParentLinks.Where(l => l.ParentID == c.Me.Id).Select(l => (l, p: c.S.Dto(c.S.U(l.PlayerID)))).Where(x => x.p != null)
                        .Select(x => { x.p.IsParentPlayerLinked = x.l.IsActive; return x.p; }).ToList();
                var all = c.S.IsDirector(c.Me) || c.S.Can(c.Me, Permission.ViewAllPlayers);
                var squads = c.S.SquadsOf(c.Me);
                return c.S.Users.Where(u => u.Is(UserGroup.Player) && u.AcademyID == c.Me.AcademyID && (all || Staff(c) && u.Squads.Any(squads.Contains)))
                    .OrderBy(u => u.Name).Select(c.S.Dto).ToList();
            });
            app.On("GET", "/api/players/{playerID}/attendance/{squadID:int}", c =>
            {
                var p = Player(c); if (p == null) return Fail(404);
                var squads = SquadFilter(c, p);
                var sessions = c.S.DeliveredSessions.Where(d => squads.Contains(d.SquadID)).Select(d => d.ID).ToHashSet();
                return new PlayerAttendanceDTO { NumberOfSessions = sessions.Count, AttendanceCount = c.S.Attendance.Count(a => a.PlayerID == p.Id && a.IsPresent && sessions.Contains(a.SessionID)) };
            });
            app.On("GET", "/api/players/{playerID}/awards/{squadID:int}", c => Player(c) is User p
                ? c.S.PlayerAwards.Where(a => a.PlayerID == p.Id && (c.I("squadID") == 0 || a.SquadID == c.I("squadID"))).ToList() : Fail(404));
            app.On("GET", "/api/players/{playerID}/gamificationcategories", c => Player(c) != null ? c.S.GamificationSubCategories : Fail(404));
            // One bar per test: the player's latest average take, scaled between the test's allowed minimum and maximum.
            app.On("GET", "/api/players/{playerID}/physicaltesting/{squadID:int}", c =>
            {
                var p = Player(c); if (p == null) return Fail(404);
                var histories = c.S.PhysicalHistories.Where(h => SquadFilter(c, p).Contains(h.SquadID)).OrderByDescending(h => h.DateStarted).Select(h => h.ID).ToList();
                return c.S.TestCategories.Select(t =>
                {
                    var r = histories.Select(h => c.S.TestResults.FirstOrDefault(x => x.HistoryID == h && x.TestID == t.ID && x.PlayerID == p.Id)).FirstOrDefault(x => x != null);
                    var takes = r == null ? new double[0] : new[] { r.Result1, r.Result2, r.Result3 }.Where(v => v != null).Select(v => v.Value).ToArray();
                    double pct = 0;
                    if (takes.Length > 0 && t.AllowedMaximum > t.AllowedMinimum)
                    {
                        var f = (takes.Average() - t.AllowedMinimum) / (t.AllowedMaximum - t.AllowedMinimum);
                        pct = Math.Round(Math.Clamp(t.IsReverse ? 1 - f : f, 0, 1) * 100, 1);
                    }
                    return new ProfileChartDTO { ID = t.ID, Name = t.Name, Image = t.Image, Percentage = pct };
                }).ToList();
            });
            app.On("GET", "/api/players/{playerID}/playerprofile/{squadID:int}", c => Player(c) is User p
                ? LatestProfile(c.S, p, SquadFilter(c, p)).Select(r => new GamificationResultDTO
                {
                    ID = r.ID, PlayerGamificationID = r.ID, GamificationSubCategoryID = r.SubCategoryID, ResultValue = r.Value, PlayerGamificationPlayerID = p.Id,
                    PlayerGamificationDateTested = r.DateTested, PlayerGamificationAuthorID = r.AuthorID, PlayerGamificationSquadID = r.SquadID, PlayerGamificationHistoryID = r.HistoryID
                }).ToList() : Fail(404));
            app.On("GET", "/api/players/{playerID}/profilechart/{squadID:int}", c =>
            {
                var p = Player(c); if (p == null) return Fail(404);
                var latest = LatestProfile(c.S, p, SquadFilter(c, p));
                return c.S.GamificationCategories.Select(g => new ProfileChartDTO
                {
                    ID = g.ID, Name = g.Name, Image = g.Image,
                    Percentage = Percent(latest.Where(r => c.S.GamificationSubCategories.Any(s => s.GamificationSubCategoryID == r.SubCategoryID && s.GamificationSubCategoryGamificationCategoryID == g.ID)).Select(r => r.Value))
                }).ToList();
            });
            // One bar per psychological sub-category.
            app.On("GET", "/api/players/{playerID}/psychochart/{squadID:int}", c =>
            {
                var p = Player(c); if (p == null) return Fail(404);
                var latest = LatestProfile(c.S, p, SquadFilter(c, p));
                var psych = c.S.GamificationCategories.FirstOrDefault(g => g.Name == "Psychological")?.ID;
                return c.S.GamificationSubCategories.Where(s => s.GamificationSubCategoryGamificationCategoryID == psych).Select(s => new ProfileChartDTO
                {
                    ID = s.GamificationSubCategoryID, Name = s.Name, Image = s.GamificationSubCategoryIconURL,
                    Percentage = Percent(latest.Where(r => r.SubCategoryID == s.GamificationSubCategoryID).Select(r => r.Value))
                }).ToList();
            });
            app.On("GET", "/api/players/{playerID}/sessions", c => Player(c) is User p
                ? c.S.DeliveredSessions.Where(d => p.Squads.Contains(d.SquadID)).OrderByDescending(d => d.DeliveryDate).Select(c.S.Fill).ToList() : Fail(404));
            app.On("GET", "/api/players/{playerID}/squads", c => Player(c) is User p ? p.Squads.Select(id => c.S.Squad(id)).Where(s => s != null).Select(c.S.Fill).ToList() : Fail(404));
            // A coach sees it only for a player in the squad of the delivered session {sessionID}.
            app.On("GET", "/api/players/{playerID}/emergencyinfo", c =>
            {
                var p = Player(c); if (p == null) return Fail(404);
                var own = c.S.PlayerAndParents(p.Id).Contains(c.Me.Id);
                var session = c.S.DeliveredSessions.FirstOrDefault(d => d.ID == c.QI("sessionID"));
                if (!own && !c.S.IsDirector(c.Me) && (session == null || !p.Squads.Contains(session.SquadID) || !c.Me.Squads.Contains(session.SquadID))) return Fail(403);
                var e = p.Emergency ?? new PlayerEmergencyDTO();
                e.UserID = p.Id;
                return e;
            });
            app.On("GET", "/api/players/{playerID}/payments", c => Player(c) is User p
                ? c.S.Payments.Where(x => x.RecipientID == p.Id).OrderByDescending(x => x.DateReceived).Select(x => Bill(c, x)).ToList() : Fail(404));
            // Grade = the grading band that holds the player's overall profile score (0..100).
            app.On("GET", "/api/players/{playerID}/grade/{squadID:int}", c =>
            {
                var p = Player(c); if (p == null) return Fail(404);
                var score = Percent(LatestProfile(c.S, p, SquadFilter(c, p)).Select(r => r.Value));
                var g = c.S.Gradings.OrderBy(x => x.MinimumValue).LastOrDefault(x => x.MinimumValue <= score);
                return g == null ? Fail(404) : new GamificationAwardDTO { GradeName = g.Name, GradeIcon = g.Icon };
            });
            app.On("GET", "/api/players/{playerID}/appraisal/{historyID:int}", c =>
            {
                var p = Player(c); var h = c.S.PhysicalHistories.FirstOrDefault(x => x.ID == c.I("historyID"));
                if (p == null || h == null) return Fail(404);
                return c.S.Appraisals.FirstOrDefault(a => a.PlayerID == p.Id && a.HistoryID == h.ID) ?? new PlayerTestDTO { PlayerID = p.Id, HistoryID = h.ID, DateTested = DateTime.UtcNow };
            });
            app.On("POST", "/api/players/{playerID}/appraisal/{historyID:int}", c =>
            {
                var p = Player(c); var h = c.S.PhysicalHistories.FirstOrDefault(x => x.ID == c.I("historyID")); var b = c.Body<PlayerTestDTO>();
                if (p == null || h == null || b == null) return Fail(404);
                if (!Staff(c)) return Fail(403);
                var a = c.S.Appraisals.FirstOrDefault(x => x.PlayerID == p.Id && x.HistoryID == h.ID);
                if (a == null) c.S.Appraisals.Add(a = new PlayerTestDTO { ID = Store.Next(c.S.Appraisals, x => x.ID), PlayerID = p.Id, HistoryID = h.ID });
                a.PlayerPerformance = b.PlayerPerformance; a.CoachPerformance = b.CoachPerformance; a.PlayerImprovement = b.PlayerImprovement;
                a.CoachImprovement = b.CoachImprovement; a.PlayerMethods = b.PlayerMethods; a.CoachRecommendations = b.CoachRecommendations; a.DateTested = DateTime.UtcNow;
                return a;
            });
            app.On("GET", "/api/players/{playerID}/matches", c => Player(c) is User p
                ? c.S.LineUps.Where(l => l.PlayerID == p.Id).Select(l => c.S.Matches.FirstOrDefault(m => m.ID == l.MatchID)).Where(m => m != null)
                    .OrderByDescending(m => m.StartDateTime).Select(c.S.Fill).ToList() : Fail(404));

            // Player links a parent by the parent's reference number.
            app.On("POST", "/api/parents/{parentReference:int}", c =>
            {
                var parent = c.S.Users.FirstOrDefault(u => u.UniqueReference == c.I("parentReference") && u.Is(UserGroup.Parent));
                if (!c.Me.Is(UserGroup.Player) || parent == null) return false;
                var l = c.S.ParentLinks.FirstOrDefault(x => x.ParentID == parent.Id && x.PlayerID == c.Me.Id);
                if (l == null) c.S.ParentLinks.Add(l = new ParentLink { ID = Store.Next(c.S.ParentLinks, x => x.ID), ParentID = parent.Id, PlayerID = c.Me.Id });
                l.IsActive = true; l.VerificationCode = null;
                return true;
            });
            // Parent asks to link a player: the player gets a code (an alert) that the parent then types in.
            app.On("POST", "/api/parents/player/{playerReference:int}", c =>
            {
                var player = c.S.Users.FirstOrDefault(u => u.UniqueReference == c.I("playerReference") && u.Is(UserGroup.Player));
                if (!c.Me.Is(UserGroup.Parent) || player == null) return false;
                var l = c.S.ParentLinks.FirstOrDefault(x => x.ParentID == c.Me.Id && x.PlayerID == player.Id);
                if (l?.IsActive == true) return false;
                if (l == null) c.S.ParentLinks.Add(l = new ParentLink { ID = Store.Next(c.S.ParentLinks, x => x.ID), ParentID = c.Me.Id, PlayerID = player.Id });
                l.VerificationCode = RandomNumberGenerator.GetInt32(100000, 1000000).ToString();
                l.ExpiryDate = DateTime.UtcNow.AddDays(1);
                var text = $"{c.Me.Name} wants to link to your account. Verification code: {l.VerificationCode}";
                c.S.AddAlert(player.Id, (int)AlertCategory.Assignment, l.ID, c.Me.Name, c.Me.Image, text, false);
                return true;
            });
            app.On("POST", "/api/parents/code/{playerReference:int}", c =>
            {
                var player = c.S.Users.FirstOrDefault(u => u.UniqueReference == c.I("playerReference") && u.Is(UserGroup.Player));
                var l = c.S.ParentLinks.FirstOrDefault(x => x.ParentID == c.Me.Id && x.PlayerID == player?.Id && !x.IsActive);
                if (l == null || l.VerificationCode == null || l.VerificationCode != c.Q("verificationcode").Trim() || l.ExpiryDate < DateTime.UtcNow) return false;
                l.IsActive = true; l.VerificationCode = null;
                c.S.ResolveAlerts((int)AlertCategory.Assignment, l.ID);
                return true;
            });
            app.On("GET", "/api/parents", c => c.S.ParentLinks.Where(l => l.PlayerID == c.Me.Id && l.IsActive).Select(l => c.S.Dto(c.S.U(l.ParentID))).Where(u => u != null)
                .Select(u => { u.IsParentPlayerLinked = true; return u; }).ToList());

            app.On("GET", "/api/squads", c => c.S.SquadsOf(c.Me).Select(id => c.S.Squad(id)).Where(s => s != null && !s.IsDeleted).Select(c.S.Fill).ToList());
            app.On("GET", "/api/squads/{squadID:int}", c => VisibleSquad(c) is SquadDTO s ? c.S.Fill(s) : Fail(404));
            app.On("POST", "/api/squads", c =>
            {
                var b = c.Body<SquadDTO>();
                if (b == null || Blank(b.Name)) return Fail(400);
                if (!c.S.IsDirector(c.Me) && !c.S.Can(c.Me, Permission.CreateSquad)) return Fail(403);
                var s = new SquadDTO
                {
                    ID = Store.Next(c.S.Squads, x => x.ID), AcademyID = c.Me.AcademyID, Name = b.Name.Trim(), Description = b.Description, AgeGroupID = b.AgeGroupID,
                    SquadGroupID = b.SquadGroupID, ImageURL = b.ImageURL, RequirePaymentToRegister = b.RequirePaymentToRegister, RegistrationFee = b.RegistrationFee
                };
                c.S.Squads.Add(s);
                if (c.Me.Is(UserGroup.Coach)) c.Me.Squads.Add(s.ID);
                return c.S.Fill(s);
            });
            app.On("PUT", "/api/squads/{squadID:int}", c =>
            {
                var s = VisibleSquad(c); var b = c.Body<SquadDTO>();
                if (s == null || b == null) return Fail(404);
                if (!c.S.IsDirector(c.Me) && !c.S.Can(c.Me, Permission.CreateSquad) && !c.Me.Squads.Contains(s.ID)) return Fail(403);
                if (!Blank(b.Name)) s.Name = b.Name.Trim();
                if (b.Description != null) s.Description = b.Description;
                if (b.AgeGroupID != 0) s.AgeGroupID = b.AgeGroupID;
                if (b.SquadGroupID != 0) s.SquadGroupID = b.SquadGroupID;
                if (b.ImageURL != null) s.ImageURL = b.ImageURL;
                s.RequirePaymentToRegister = b.RequirePaymentToRegister; s.RegistrationFee = b.RegistrationFee;
                return c.S.Fill(s);
            });
            app.On("GET", "/api/squads/{squadID:int}/players", c => VisibleSquad(c) is SquadDTO s ? c.S.PlayersOf(s.ID).OrderBy(u => u.Name).Select(c.S.Dto).ToList() : Fail(404));
            app.On("GET", "/api/squads/{squadID:int}/coaches", c => VisibleSquad(c) is SquadDTO s ? c.S.CoachesOf(s.ID).OrderBy(u => u.Name).Select(c.S.Dto).ToList() : Fail(404));
            app.On("GET", "/api/squads/{squadID:int}/physicaltest", c => VisibleSquad(c) is SquadDTO s
                ? c.S.PhysicalHistories.Where(h => h.SquadID == s.ID).OrderByDescending(h => h.DateStarted)
                    .Select(h => { h.PlayerTestCount = c.S.TestResults.Where(r => r.HistoryID == h.ID).Select(r => r.PlayerID).Distinct().Count(); return h; }).ToList() : Fail(404));
            app.On("GET", "/api/squads/{squadID:int}/playerprofile", c => VisibleSquad(c) is SquadDTO s
                ? c.S.ProfileHistories.Where(h => h.SquadID == s.ID).OrderByDescending(h => h.DateStarted)
                    .Select(h => { h.PlayerGamificationCount = c.S.ProfileResults.Where(r => r.HistoryID == h.ID).Select(r => r.PlayerID).Distinct().Count(); return h; }).ToList() : Fail(404));
            // No app call records questionnaire answers, so PlayerQuestionCount stays 0.
            app.On("GET", "/api/squads/{squadID:int}/questionnaire", c => VisibleSquad(c) is SquadDTO s
                ? c.S.QuestionnaireHistories.Where(h => h.SquadID == s.ID).OrderByDescending(h => h.DateStarted).ToList() : Fail(404));
            app.On("POST", "/api/squads/{squadID:int}/physicaltest", c => NewHistory(c, c.S.PhysicalHistories, (id, s) =>
                new PhysicalTestingHistoryDTO { ID = id, SquadID = s, Name = c.Body<PhysicalTestingHistoryDTO>()?.Name, DateStarted = DateTime.UtcNow, AuthorID = c.Me.Id }, h => h.ID));
            app.On("POST", "/api/squads/{squadID:int}/playerprofile", c => NewHistory(c, c.S.ProfileHistories, (id, s) =>
                new GamificationHistoryDTO { ID = id, SquadID = s, Name = c.Body<GamificationHistoryDTO>()?.Name, DateStarted = DateTime.UtcNow, AuthorID = c.Me.Id }, h => h.ID));
            app.On("POST", "/api/squads/{squadID:int}/questionnaire", c =>
            {
                var r = NewHistory(c, c.S.QuestionnaireHistories, (id, s) =>
                    new QuestionnaireHistoryDTO { ID = id, SquadID = s, Name = c.Body<QuestionnaireHistoryDTO>()?.Name, DateStarted = DateTime.UtcNow, AuthorID = c.Me.Id }, h => h.ID);
                if (r is QuestionnaireHistoryDTO q)
                    foreach (var p in c.S.PlayersOf(q.SquadID)) c.S.AddAlert(p.Id, (int)AlertCategory.Questionnaire, q.ID, q.Name, null, "A new questionnaire is waiting for you", false);
                return r;
            });

            app.On("GET", "/api/coaches", c => c.S.Users.Where(u => u.AcademyID == c.Me.AcademyID && u.Is(UserGroup.Coach) && u != c.Me).OrderBy(u => u.Name).Select(c.S.Dto).ToList());

            app.On("GET", "/api/locations", c => c.S.Locations.Where(l => l.AcademyID == c.Me.AcademyID && !l.IsDeleted && l.IsActive).OrderBy(l => l.Name).ToList());
            app.On("GET", "/api/locations/{locationID:int}", c => c.S.Locations.FirstOrDefault(l => l.ID == c.I("locationID") && l.AcademyID == c.Me.AcademyID && !l.IsDeleted) ?? (object)Fail(404));
            app.On("POST", "/api/locations", c =>
            {
                var b = c.Body<LocationRecord>();
                if (b == null || Blank(b.Name)) return Fail(400);
                if (!c.S.IsDirector(c.Me) && !c.S.Can(c.Me, Permission.CreateLocation)) return Fail(403);
                var l = new LocationRecord { ID = Store.Next(c.S.Locations, x => x.ID), AcademyID = c.Me.AcademyID, Name = b.Name.Trim(), Description = b.Description, Address = b.Address, LongitudeLatitude = b.LongitudeLatitude };
                c.S.Locations.Add(l);
                return l;
            });
            app.On("PUT", "/api/locations/{locationID:int}", c =>
            {
                var l = c.S.Locations.FirstOrDefault(x => x.ID == c.I("locationID") && x.AcademyID == c.Me.AcademyID && !x.IsDeleted); var b = c.Body<LocationRecord>();
                if (l == null || b == null) return Fail(404);
                if (!c.S.IsDirector(c.Me) && !c.S.Can(c.Me, Permission.CreateLocation)) return Fail(403);
                if (!Blank(b.Name)) l.Name = b.Name.Trim();
                if (b.Description != null) l.Description = b.Description;
                if (b.Address != null) l.Address = b.Address;
                if (b.LongitudeLatitude != null) l.LongitudeLatitude = b.LongitudeLatitude;
                l.IsActive = b.IsActive; l.IsDeleted = b.IsDeleted;
                return l;
            });

            MapFriends(app);
            MapInvoices(app);
        }

        static object NewHistory<T>(Ctx c, List<T> list, Func<int, int, T> make, Func<T, int> id)
        {
            var s = VisibleSquad(c);
            if (s == null) return Fail(404);
            if (!Staff(c)) return Fail(403);
            var h = make(Store.Next(list, id), s.ID);
            if (Blank((string)typeof(T).GetProperty("Name").GetValue(h))) return Fail(400);
            list.Add(h);
            return h;
        }

        // Friendship.ID is the conversation id of a 1:1 chat for both people; a group's id is MessageGroup.ID.
        static void MapFriends(WebApplication app)
        {
            app.On("GET", "/api/friends", c =>
                c.S.Friendships.Where(f => f.FriendshipStatusID == (int)FriendshipEnum.Friends && (f.RequestingFriendID == c.Me.Id || f.RequestedFriendID == c.Me.Id))
                    .Select(f => (f, o: c.S.U(f.RequestingFriendID == c.Me.Id ? f.RequestedFriendID : f.RequestingFriendID))).Where(x => x.o != null)
                    .Select(x => new FriendDTO { ID = x.f.ID, IsGroup = false, Name = x.o.Name, Image = x.o.Image, FriendID = x.o.Id })
                    .Concat(c.S.Groups.Where(g => !g.IsDeleted && c.S.GroupMembers.Any(m => m.GroupID == g.ID && m.UserID == c.Me.Id))
                        .Select(g => new FriendDTO { ID = g.ID, IsGroup = true, Name = g.Name, Image = g.IconURL, FriendID = "" }))
                    .OrderBy(f => f.Name).ToList());
            // FriendshipStatusID as the caller sees it: 1 waiting for the caller's answer, 2 sent by the caller.
            app.On("GET", "/api/friends/pending", c =>
                c.S.Friendships.Where(f => f.FriendshipStatusID != (int)FriendshipEnum.Friends && (f.RequestingFriendID == c.Me.Id || f.RequestedFriendID == c.Me.Id)).Select(f =>
                {
                    var from = c.S.U(f.RequestingFriendID); var to = c.S.U(f.RequestedFriendID);
                    return new PendingFriendDTO
                    {
                        ID = f.ID, RequestingFriendID = f.RequestingFriendID, RequestedFriendID = f.RequestedFriendID, CanDelete = true,
                        FriendshipStatusID = f.RequestedFriendID == c.Me.Id ? (int)FriendshipEnum.PendingApproval : (int)FriendshipEnum.RequestSent,
                        RequestedFriendFirstName = to?.FirstName, RequestedFriendLastName = to?.LastName, RequestedFriendImageURL = to?.Image, RequestedFriendAcademyName = c.S.Academy(to?.AcademyID ?? 0)?.Name,
                        REquestingFriendFirstName = from?.FirstName, REquestingFriendLastName = from?.LastName, REquestingFriendImageURL = from?.Image, REquestingFriendAcademyName = c.S.Academy(from?.AcademyID ?? 0)?.Name
                    };
                }).ToList());
            app.On("GET", "/api/friends/search", c =>
            {
                var q = c.Q("name").Trim();
                if (q.Length < 3) return new List<SearchFriendDTO>();
                return c.S.Users.Where(u => u != c.Me && u.IsActive && (u.IsPublicProfile || u.AcademyID == c.Me.AcademyID) &&
                                            (u.Name.Contains(q, StringComparison.OrdinalIgnoreCase) || u.UserName.Contains(q, StringComparison.OrdinalIgnoreCase)))
                    .OrderBy(u => u.Name).Take(50).Select(u =>
                    {
                        var f = c.S.Friendships.FirstOrDefault(x => x.RequestingFriendID == c.Me.Id && x.RequestedFriendID == u.Id || x.RequestedFriendID == c.Me.Id && x.RequestingFriendID == u.Id);
                        return new SearchFriendDTO
                        {
                            FriendID = u.Id, Name = u.Name, Image = u.Image, AcademyName = c.S.Academy(u.AcademyID)?.Name, CanAdd = f == null, ID = f?.ID ?? 0,
                            Status = f == null ? "" : f.FriendshipStatusID == (int)FriendshipEnum.Friends ? "Friends" : f.RequestingFriendID == c.Me.Id ? "Request sent" : "Waiting for you"
                        };
                    }).ToList();
            });
            // Empty reply = sent; a JSON string = why not.
            app.On("POST", "/api/friends/{userID}", c =>
            {
                var u = c.S.U(c.R("userID"));
                if (u == null || !u.IsActive) return Fail(404, "That person was not found.");
                if (u == c.Me) return Fail(400, "You cannot add yourself.");
                if (c.S.Friendships.Any(f => f.RequestingFriendID == c.Me.Id && f.RequestedFriendID == u.Id || f.RequestedFriendID == c.Me.Id && f.RequestingFriendID == u.Id))
                    return Fail(409, "You are already friends or a request is waiting.");
                var fr = new Friendship { ID = Store.Next(c.S.Friendships, x => x.ID), RequestingFriendID = c.Me.Id, RequestedFriendID = u.Id, FriendshipStatusID = (int)FriendshipEnum.PendingApproval };
                c.S.Friendships.Add(fr);
                c.S.AddAlert(u.Id, (int)AlertCategory.FriendRequest, fr.ID, c.Me.Name, c.Me.Image, c.Me.Name + " wants to be your friend", false);
                c.S.Push(new[] { u.Id }, "FriendRequest", c.Me.Name, "Friend request");
                return null;
            });
            // true = done. Only the person asked can answer.
            app.On("POST", "/api/friends/{friendID:int}/{status}", c =>
            {
                var f = c.S.Friendships.FirstOrDefault(x => x.ID == c.I("friendID") && x.RequestedFriendID == c.Me.Id && x.FriendshipStatusID != (int)FriendshipEnum.Friends);
                var status = c.R("status");
                if (f == null) return false;
                if (string.Equals(status, "Accept", StringComparison.OrdinalIgnoreCase))
                {
                    f.FriendshipStatusID = (int)FriendshipEnum.Friends;
                    c.S.Push(new[] { f.RequestingFriendID }, "RequestAccepted", c.Me.Name, "Friend request accepted");
                }
                else if (string.Equals(status, "Decline", StringComparison.OrdinalIgnoreCase)) c.S.Friendships.Remove(f);
                else return false;
                c.S.ResolveAlerts((int)AlertCategory.FriendRequest, f.ID);
                return true;
            });

            GroupRecord Group(Ctx c) => c.S.Groups.FirstOrDefault(g => g.ID == c.I("groupID") && !g.IsDeleted && c.S.GroupMembers.Any(m => m.GroupID == g.ID && m.UserID == c.Me.Id));
            app.On("GET", "/api/groups/{groupID:int}", c => Group(c) ?? (object)Fail(404));
            app.On("GET", "/api/groups/{groupID:int}/members", c => Group(c) is GroupRecord g
                ? c.S.GroupMembers.Where(m => m.GroupID == g.ID).Select(m => c.S.Dto(c.S.U(m.UserID))).Where(u => u != null).ToList() : Fail(404));
            // Full replacement of the members; the admin always stays. true = saved.
            app.On("POST", "/api/groups/{groupID:int}/members", c =>
            {
                var g = Group(c); var ids = c.Body<List<string>>();
                if (g == null || ids == null || g.AdminID != c.Me.Id) return false;
                c.S.GroupMembers.RemoveAll(m => m.GroupID == g.ID);
                c.S.GroupMembers.AddRange(ids.Append(g.AdminID).Distinct().Where(id => c.S.U(id) != null).Select(id => new GroupMember { GroupID = g.ID, UserID = id }));
                return true;
            });
            app.On("POST", "/api/groups", c =>
            {
                var b = c.Body<GroupRecord>();
                if (b == null || Blank(b.Name)) return Fail(400);
                var g = new GroupRecord { ID = Store.Next(c.S.Groups, x => x.ID), Name = b.Name.Trim(), AdminID = c.Me.Id, SquadID = b.SquadID, IconURL = b.IconURL, DateCreated = DateTime.UtcNow };
                c.S.Groups.Add(g);
                c.S.GroupMembers.Add(new GroupMember { GroupID = g.ID, UserID = c.Me.Id });
                return g;
            });
        }

        // Invoices (staff) and their per-player payments (InvoiceRecipient rows).
        static void MapInvoices(WebApplication app)
        {
            bool Biller(Ctx c) => c.S.IsDirector(c.Me) || c.S.Can(c.Me, Permission.CreateInvoice);
            InvoiceDTO Invoice(Ctx c) => c.S.Invoices.FirstOrDefault(i => i.ID == c.I("invoiceID") && i.AcademyID == c.Me.AcademyID && Staff(c));
            InvoiceRecipientDTO Payment(Ctx c)
            {
                var p = c.S.Payments.FirstOrDefault(x => x.ID == c.I("paymentID"));
                var inv = c.S.Invoices.FirstOrDefault(i => i.ID == p?.InvoiceID);
                return p != null && inv.AcademyID == c.Me.AcademyID && (Staff(c) || c.S.PlayerAndParents(p.RecipientID).Contains(c.Me.Id)) ? p : null;
            }
            InvoiceRecipientDTO AddRecipient(Ctx c, InvoiceDTO i, string playerID, decimal amount, InvoiceState status)
            {
                var p = new InvoiceRecipientDTO { ID = Store.Next(c.S.Payments, x => x.ID), InvoiceID = i.ID, RecipientID = playerID, Amount = amount, Status = status, DateReceived = DateTime.UtcNow };
                c.S.Payments.Add(p);
                c.S.AddAlert(playerID, (int)AlertCategory.Payment, p.ID, i.Name, null, $"{i.Name}: {amount:0.00} {c.S.Academy(i.AcademyID)?.Currency} due", true);
                c.S.Push(c.S.PlayerAndParents(playerID), "Invoice", c.S.U(playerID)?.Name, i.Name);
                return p;
            }

            app.On("GET", "/api/invoices", c => Staff(c)
                ? c.S.Invoices.Where(i => i.AcademyID == c.Me.AcademyID && (Biller(c) || c.S.Can(c.Me, Permission.ViewAllInvoices) || i.AuthorID == c.Me.Id))
                    .OrderByDescending(i => i.DateCreated).Select(c.S.Fill).ToList() : Fail(403));
            app.On("GET", "/api/invoices/{invoiceID:int}", c => Invoice(c) is InvoiceDTO i ? c.S.Fill(i) : Fail(404));
            app.On("POST", "/api/invoices", c =>
            {
                var b = c.Body<InvoiceDTO>();
                if (b == null || Blank(b.Name) || b.Amount <= 0 || b.EntireSquad && c.S.Squad(b.SquadID)?.AcademyID != c.Me.AcademyID) return Fail(400);
                if (!Biller(c)) return Fail(403);
                var i = new InvoiceDTO
                {
                    ID = Store.Next(c.S.Invoices, x => x.ID), Name = b.Name.Trim(), ShortDescription = b.ShortDescription, Notes = b.Notes, Amount = b.Amount, IsActive = true,
                    AuthorID = c.Me.Id, DateCreated = DateTime.UtcNow, NumberOfDaysDue = b.NumberOfDaysDue, AcademyID = c.Me.AcademyID, IsRecurring = b.IsRecurring,
                    LengthInMonths = b.LengthInMonths, DayOfTheMonth = b.DayOfTheMonth, EntireSquad = b.EntireSquad, SquadID = b.SquadID, ParentInvoiceID = b.ParentInvoiceID
                };
                c.S.Invoices.Add(i);
                if (i.EntireSquad) foreach (var p in c.S.PlayersOf(i.SquadID.Value).ToList()) AddRecipient(c, i, p.Id, i.Amount, InvoiceState.Pending);
                return c.S.Fill(i);
            });
            app.On("PUT", "/api/invoices/{invoiceID:int}", c =>
            {
                var i = Invoice(c); var b = c.Body<InvoiceDTO>();
                if (i == null || b == null) return Fail(404);
                if (!Biller(c) || i.Completed) return Fail(403);
                if (!Blank(b.Name)) i.Name = b.Name.Trim();
                if (b.Amount > 0) i.Amount = b.Amount;
                i.ShortDescription = b.ShortDescription ?? i.ShortDescription; i.Notes = b.Notes ?? i.Notes; i.NumberOfDaysDue = b.NumberOfDaysDue;
                i.IsRecurring = b.IsRecurring; i.LengthInMonths = b.LengthInMonths; i.DayOfTheMonth = b.DayOfTheMonth;
                return c.S.Fill(i);
            });
            app.On("GET", "/api/invoices/{invoiceID:int}/recipients", c => Invoice(c) is InvoiceDTO i
                ? c.S.Payments.Where(p => p.InvoiceID == i.ID).Select(c.S.Fill).OrderBy(p => p.RecipientFirstName).ToList() : Fail(404));
            // Upsert by RecipientID (a player of the academy).
            app.On("POST", "/api/invoices/{invoiceID:int}/recipients", c =>
            {
                var i = Invoice(c); var rows = c.Body<List<InvoiceRecipientDTO>>();
                if (i == null || rows == null) return Fail(404);
                if (!Biller(c)) return Fail(403);
                foreach (var r in rows.Where(r => c.S.U(r.RecipientID)?.Is(UserGroup.Player) == true && c.S.U(r.RecipientID).AcademyID == c.Me.AcademyID))
                {
                    var p = c.S.Payments.FirstOrDefault(x => x.InvoiceID == i.ID && x.RecipientID == r.RecipientID);
                    if (p == null) AddRecipient(c, i, r.RecipientID, r.Amount > 0 ? r.Amount : i.Amount, r.Status);
                    else { if (r.Amount > 0) p.Amount = r.Amount; if (p.Status != InvoiceState.Paid) p.Status = r.Status; }
                }
                return c.S.Payments.Where(p => p.InvoiceID == i.ID).Select(c.S.Fill).ToList();
            });

            app.On("GET", "/api/payments", c =>
            {
                var mine = c.S.Children(c.Me).Select(p => p.Id).Append(c.Me.Id).ToHashSet();
                return c.S.Payments.Where(p => mine.Contains(p.RecipientID)).OrderByDescending(p => p.DateReceived).Select(x => Bill(c, x)).ToList();
            });
            app.On("GET", "/api/payments/{paymentID:int}", c => Payment(c) is InvoiceRecipientDTO p ? Bill(c, p) : Fail(404));
            // Staff marks a payment as received outside the app. true = done.
            app.On("POST", "/api/payments/{paymentID:int}/complete", c =>
            {
                var p = Payment(c);
                if (p == null || !Staff(c) || p.Status == InvoiceState.Paid) return false;
                MarkPaid(c.S, p, c.Me.Id, null);
                return true;
            });
            app.On("PUT", "/api/payments/{paymentID:int}/autocharge", c =>
            {
                var p = Payment(c); var b = c.Body<InvoiceRecipientDTO>();
                if (p == null || b == null || !c.S.PlayerAndParents(p.RecipientID).Contains(c.Me.Id)) return false;
                p.AutoChargeCard = b.AutoChargeCard;
                return true;
            });
            // Test only: what the card processor reports when the payer has paid.
            app.On("POST", "/test/payments/{paymentID:int}/paid", c =>
            {
                var p = c.S.Payments.FirstOrDefault(x => x.ID == c.I("paymentID"));
                if (p == null || p.Status == InvoiceState.Paid) return Fail(400, "No unpaid payment has that id.");
                MarkPaid(c.S, p, Blank(c.Q("by")) ? p.RecipientID : c.Q("by"), "4242");
                return c.S.Fill(p);
            }, true);
        }

        static void MarkPaid(Store s, InvoiceRecipientDTO p, string by, string last4)
        {
            p.Status = InvoiceState.Paid; p.DatePaid = DateTime.UtcNow; p.PaidByID = by; p.Last4Digit = last4;
            p.TransactionID = "txn_" + Guid.NewGuid().ToString("N").Substring(0, 16);
            s.ResolveAlerts((int)AlertCategory.Payment, p.ID);
            var i = s.Invoices.First(x => x.ID == p.InvoiceID);
            i.Completed = s.Payments.Where(x => x.InvoiceID == i.ID).All(x => x.Status == InvoiceState.Paid || x.Status == InvoiceState.Exempted);
        }
    }
}
