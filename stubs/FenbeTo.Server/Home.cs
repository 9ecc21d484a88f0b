// Stand-in for the app server's feed, alert, event and match calls.
using System;
using System.Collections.Generic;
using System.Linq;
using FenbeTo.DTO.Core;
using FenbeTo.DTO.Shared;
using Microsoft.AspNetCore.Builder;
using static FenbeTo.Server.Program;

namespace FenbeTo.Server
{
    public static class Home
    {
        static bool Blank(string s) => string.IsNullOrWhiteSpace(s);
        static string Short(string s) => s == null ? null : s.Length > 80 ? s.Substring(0, 80) + "…" : s;

        static IEnumerable<EventDTO> VisibleEvents(Ctx c)
        {
            var squads = c.S.SquadsOf(c.Me);
            var all = c.S.IsDirector(c.Me) || c.S.Can(c.Me, Permission.ViewAllEvents);
            return c.S.Events.Where(e => e.AcademyID == c.Me.AcademyID && (all || e.IsAcademyWide || e.SquadID != null && squads.Contains(e.SquadID.Value)));
        }
        static EventDTO Event(Ctx c) => VisibleEvents(c).FirstOrDefault(e => e.ID == c.I("eventID"));
        static bool Organiser(Ctx c, EventDTO e) => e.AuthorID == c.Me.Id || c.S.IsDirector(c.Me);
        static MatchDTO Match(Ctx c)
        {
            var m = c.S.Matches.FirstOrDefault(x => x.ID == c.I("matchID"));
            return m != null && c.S.Squad(m.SquadID)?.AcademyID == c.Me.AcademyID ? m : null;
        }
        static bool RunsMatch(Ctx c, MatchDTO m) => m.AuthorID == c.Me.Id || c.S.IsDirector(c.Me) || c.Me.Is(UserGroup.Coach) && c.Me.Squads.Contains(m.SquadID);

        // Who hears about an event: the squad's players, their parents and coaches, or the whole academy.
        static IEnumerable<string> Audience(Store s, int academyID, int? squadID) => squadID == null
            ? s.Users.Where(u => u.AcademyID == academyID).Select(u => u.Id)
            : s.PlayersOf(squadID.Value).SelectMany(p => s.PlayerAndParents(p.Id)).Concat(s.CoachesOf(squadID.Value).Select(u => u.Id));

        public static void Map(WebApplication app)
        {
            // News feed of the caller's academy, without authors the caller blocked.
            app.On("GET", "/api/news", c =>
            {
                var blocked = c.S.Blocks.Where(b => b.BlockerID == c.Me.Id).Select(b => b.BlockedID).ToHashSet();
                return c.S.News.Where(n => n.AcademyID == c.Me.AcademyID && !blocked.Contains(n.AuthorID))
                    .OrderByDescending(n => n.DatePublished).Select(n => c.S.Fill(n, c.Base)).ToList();
            });
            app.On("POST", "/api/news", c =>
            {
                var b = c.Body<NewsArticleDTO>();
                if (b == null || Blank(b.Body) && Blank(b.ImageURL) && Blank(b.VideoURL)) return Fail(400);
                var now = DateTime.UtcNow;
                var n = new NewsArticleDTO
                {
                    ID = Store.Next(c.S.News, x => x.ID), Headline = b.Headline, Extract = b.Extract, Body = b.Body, ImageURL = b.ImageURL, VideoURL = b.VideoURL,
                    Tags = b.Tags, AuthorID = c.Me.Id, AcademyID = c.Me.AcademyID, DatePublished = now, DateCreated = now, DateModified = now, NewsStatusID = 1,
                    IsAcademyWide = b.IsAcademyWide
                };
                c.S.News.Add(n);
                c.S.Push(c.S.Users.Where(u => u.AcademyID == c.Me.AcademyID && u != c.Me).Select(u => u.Id), "NewPost", c.Me.Name, Short(n.Body));
                return c.S.Fill(n, c.Base);
            });
            app.On("GET", "/api/news/{newsID:int}/comments", c =>
            {
                var n = c.S.News.FirstOrDefault(x => x.ID == c.I("newsID") && x.AcademyID == c.Me.AcademyID);
                if (n == null) return Fail(404);
                return c.S.Comments.Where(x => x.NewsID == n.ID && !x.IsDeleted).OrderBy(x => x.CommentDate).Select(c.S.Fill).ToList();
            });
            app.On("POST", "/api/news/{newsID:int}/comments", c =>
            {
                var n = c.S.News.FirstOrDefault(x => x.ID == c.I("newsID") && x.AcademyID == c.Me.AcademyID); var b = c.Body<NewsCommentDTO>();
                if (n == null || b == null || Blank(b.Body)) return Fail(400);
                var cm = new NewsCommentDTO { ID = Store.Next(c.S.Comments, x => x.ID), NewsID = n.ID, Body = b.Body.Trim(), AuthorID = c.Me.Id, CommentDate = DateTime.UtcNow };
                c.S.Comments.Add(cm);
                if (n.AuthorID != c.Me.Id) c.S.Push(new[] { n.AuthorID }, "NewComment", c.Me.Name, Short(cm.Body));
                return c.S.Fill(cm);
            });
            // Empty reply when the caller already likes the post (the app counts a like on any reply).
            app.On("POST", "/api/news/{newsID:int}/likes", c =>
            {
                var n = c.S.News.FirstOrDefault(x => x.ID == c.I("newsID") && x.AcademyID == c.Me.AcademyID);
                if (n == null) return Fail(404);
                if (c.S.Likes.Any(l => l.NewsID == n.ID && l.UserID == c.Me.Id)) return Fail(409);
                var like = new NewsLikeDTO { ID = Store.Next(c.S.Likes, x => x.ID), NewsID = n.ID, UserID = c.Me.Id, DateLiked = DateTime.UtcNow };
                c.S.Likes.Add(like);
                return like;
            });
            app.On("POST", "/api/news/{newsID:int}/report", c =>
            {
                var n = c.S.News.FirstOrDefault(x => x.ID == c.I("newsID") && x.AcademyID == c.Me.AcademyID); var b = c.Body<ReportedPostDTO>();
                if (n == null || b == null || b.ReasonID == 0 && Blank(b.OtherReason)) return Fail(400);
                var r = new ReportedPostDTO { ID = Store.Next(c.S.Reports, x => x.ID), PostID = n.ID, UserID = c.Me.Id, ReasonID = b.ReasonID, OtherReason = b.OtherReason, DateReported = DateTime.UtcNow };
                c.S.Reports.Add(r);
                return r;
            });
            // {userID} is the author to block. Empty reply = blocked.
            app.On("POST", "/api/news/{userID}/block", c =>
            {
                var who = c.S.U(c.R("userID"));
                if (who == null) return Fail(404, "That user does not exist.");
                if (who == c.Me) return Fail(400, "You cannot block yourself.");
                if (!c.S.Blocks.Any(b => b.BlockerID == c.Me.Id && b.BlockedID == who.Id)) c.S.Blocks.Add(new Block { BlockerID = c.Me.Id, BlockedID = who.Id });
                return null;
            });

            // Unresolved alerts of the caller; a parent also sees the linked players' alerts marked ParentCanSee.
            app.On("GET", "/api/alerts", c =>
            {
                var children = c.S.Children(c.Me).Select(p => p.Id).ToHashSet();
                return c.S.Alerts.Where(a => !a.IsResolved && (a.RecipientID == c.Me.Id || a.ParentCanSee && children.Contains(a.RecipientID)))
                    .OrderByDescending(a => a.Priority).ThenByDescending(a => a.DateCreated).Select(c.S.Fill).ToList();
            });
            app.On("PUT", "/api/alerts/{alertID:int}", c =>
            {
                var a = c.S.Alerts.FirstOrDefault(x => x.ID == c.I("alertID") && (x.RecipientID == c.Me.Id || x.ParentCanSee && c.S.PlayerAndParents(x.RecipientID).Contains(c.Me.Id)));
                if (a == null) return Fail(404, "The alert was not found.");
                a.IsResolved = true;
                return "Resolved";
            });

            app.On("GET", "/api/events", c => VisibleEvents(c).Select(e => c.S.Fill(e, c.Me)).OrderByDescending(e => e.StartDateTime).ToList());
            app.On("GET", "/api/events/{eventID:int}", c => Event(c) is EventDTO e ? c.S.Fill(e, c.Me) : Fail(404));
            app.On("POST", "/api/events", c =>
            {
                var b = c.Body<EventDTO>();
                if (b == null || Blank(b.Name) || b.StartDateTime == default) return Fail(400);
                if (b.IsAcademyWide ? !(c.S.IsDirector(c.Me) || c.S.Can(c.Me, Permission.CreateAcademyEvent))
                                    : b.SquadID == null || !c.S.SquadsOf(c.Me).Contains(b.SquadID.Value) || !(c.S.IsDirector(c.Me) || c.Me.Is(UserGroup.Coach))) return Fail(403);
                var loc = c.S.Location(b.LocationID);
                if (b.LocationID != null && loc?.AcademyID != c.Me.AcademyID) return Fail(400);
                var now = DateTime.UtcNow;
                var e = new EventDTO
                {
                    ID = Store.Next(c.S.Events, x => x.ID), Name = b.Name.Trim(), StartDateTime = b.StartDateTime, EndDateTime = b.EndDateTime,
                    Duration = b.Duration > 0 ? b.Duration : b.EndDateTime != null ? (int)(b.EndDateTime.Value - b.StartDateTime).TotalMinutes : 60,
                    SquadID = b.IsAcademyWide ? null : b.SquadID, AcademyID = c.Me.AcademyID, Status = 1, AuthorID = c.Me.Id, DateCreated = now, DateModified = now,
                    LocationID = b.LocationID, Notes = b.Notes, ReceiveUpdateRSVP = b.ReceiveUpdateRSVP, IsAcademyWide = b.IsAcademyWide
                };
                if (b.IsMatch)
                {
                    if (e.SquadID == null) return Fail(400);
                    var m = new MatchDTO
                    {
                        ID = Store.Next(c.S.Matches, x => x.ID), SquadID = e.SquadID.Value, AuthorID = c.Me.Id, StartDateTime = e.StartDateTime, EndDateTime = e.EndDateTime,
                        Location = loc?.Name, OpponentName = b.MatchOpponentName, IsHome = b.MatchIsHome, RefereeName = b.MatchRefereeName
                    };
                    c.S.Matches.Add(m);
                    e.MatchID = m.ID;
                }
                c.S.Events.Add(e);
                c.S.Push(Audience(c.S, e.AcademyID ?? 0, e.SquadID).Where(id => id != c.Me.Id), "NewEvent", c.Me.Name, e.Name, c.S.Squad(e.SquadID)?.Name);
                return c.S.Fill(e, c.Me);
            });
            app.On("PUT", "/api/events/{eventID:int}", c =>
            {
                var e = Event(c); var b = c.Body<EventDTO>();
                if (e == null || b == null) return Fail(404);
                if (!Organiser(c, e)) return Fail(403);
                if (b.LocationID != null && c.S.Location(b.LocationID)?.AcademyID != c.Me.AcademyID) return Fail(400);
                if (!Blank(b.Name)) e.Name = b.Name.Trim();
                if (b.StartDateTime != default) e.StartDateTime = b.StartDateTime;
                if (b.EndDateTime != null) e.EndDateTime = b.EndDateTime;
                if (b.Duration > 0) e.Duration = b.Duration;
                if (b.LocationID != null) e.LocationID = b.LocationID;
                if (b.Notes != null) e.Notes = b.Notes;
                if (b.ReceiveUpdateRSVP != null) e.ReceiveUpdateRSVP = b.ReceiveUpdateRSVP;
                e.DateModified = DateTime.UtcNow;
                var m = c.S.Matches.FirstOrDefault(x => x.ID == e.MatchID);
                if (m != null)
                {
                    m.StartDateTime = e.StartDateTime; m.EndDateTime = e.EndDateTime; m.Location = c.S.Location(e.LocationID)?.Name ?? m.Location;
                    if (b.MatchManOfTheMatchID != null) m.ManOfTheMatchID = b.MatchManOfTheMatchID;
                    if (b.MatchOpponentName != null) m.OpponentName = b.MatchOpponentName;
                    if (b.MatchOpponentGoals != null) m.OpponentGoals = b.MatchOpponentGoals;
                    if (b.MatchCaptain != null) m.Captain = b.MatchCaptain;
                    if (b.MatchReport != null) m.Report = b.MatchReport;
                    if (b.MatchRefereeName != null) m.RefereeName = b.MatchRefereeName;
                }
                return c.S.Fill(e, c.Me);
            });
            // Empty reply = deleted; a JSON string = why not.
            app.On("DELETE", "/api/events/{eventID:int}", c =>
            {
                var e = Event(c);
                if (e == null) return Fail(404, "The event was not found.");
                if (!Organiser(c, e)) return Fail(403, "Only the organiser can delete this event.");
                c.S.Events.Remove(e);
                c.S.Rsvps.RemoveAll(r => r.EventID == e.ID);
                if (e.MatchID != null && !c.S.MatchReports.Any(r => r.MatchPeriodMatchID == e.MatchID))
                {
                    c.S.Matches.RemoveAll(m => m.ID == e.MatchID);
                    c.S.LineUps.RemoveAll(l => l.MatchID == e.MatchID);
                    c.S.MatchStats.RemoveAll(s => s.MatchID == e.MatchID);
                }
                return null;
            });
            app.On("GET", "/api/events/{eventID:int}/attendees", c =>
            {
                var e = Event(c);
                if (e == null) return Fail(404);
                var attending = !string.Equals(c.Q("attending"), "false", StringComparison.OrdinalIgnoreCase);
                return c.S.Rsvps.Where(r => r.EventID == e.ID && r.IsAttending == attending).Select(r => c.S.Dto(c.S.U(r.UserID))).Where(u => u != null).ToList();
            });
            app.On("POST", "/api/events/{eventID:int}/rsvp/{status}", c =>
            {
                var e = Event(c); var status = c.R("status");
                if (e == null) return Fail(404, "The event was not found.");
                bool accept = string.Equals(status, "Accept", StringComparison.OrdinalIgnoreCase);
                if (!accept && !string.Equals(status, "Decline", StringComparison.OrdinalIgnoreCase)) return Fail(400, "Reply Accept or Decline.");
                var r = c.S.Rsvps.FirstOrDefault(x => x.EventID == e.ID && x.UserID == c.Me.Id);
                if (r == null) c.S.Rsvps.Add(r = new Rsvp { EventID = e.ID, UserID = c.Me.Id });
                r.IsAttending = accept;
                return accept ? "Accepted" : "Declined";
            });

            // Full replacement of the line-up; replies with the saved player ids.
            app.On("POST", "/api/matches/{matchID:int}/lineup", c =>
            {
                var m = Match(c); var ids = c.Body<List<string>>();
                if (m == null || ids == null) return Fail(404);
                if (!RunsMatch(c, m)) return Fail(403);
                var keep = ids.Distinct().Where(id => c.S.U(id)?.Is(UserGroup.Player) == true && c.S.U(id).AcademyID == c.Me.AcademyID).ToList();
                c.S.LineUps.RemoveAll(l => l.MatchID == m.ID);
                c.S.LineUps.AddRange(keep.Select(id => new LineUp { MatchID = m.ID, PlayerID = id }));
                return keep;
            });
            app.On("GET", "/api/matches/{matchID:int}/lineup", c =>
            {
                var m = Match(c);
                if (m == null) return Fail(404);
                var ev = c.S.Events.FirstOrDefault(e => e.MatchID == m.ID);
                List<MatchCardGoalDTO> Of(string player, string type) => c.S.MatchStats.Where(s => s.MatchID == m.ID && s.PlayerID == player && s.Type == type)
                    .OrderBy(s => s.Minute).Select(s => new MatchCardGoalDTO { TimeOfCard = s.Minute }).ToList();
                return c.S.LineUps.Where(l => l.MatchID == m.ID).Select(l => c.S.U(l.PlayerID)).Where(p => p != null).Select(p => new PlayersInMatchDTO
                {
                    FullName = p.Name, UserID = p.Id, UserImage = p.Image, Goals = Of(p.Id, "Goal"), YellowCards = Of(p.Id, "Yellow"), RedCards = Of(p.Id, "Red"),
                    Captain = m.Captain == p.Id, ManOfTheMatch = m.ManOfTheMatchID == p.Id,
                    IsAttending = c.S.Rsvps.FirstOrDefault(r => r.EventID == ev?.ID && r.UserID == p.Id)?.IsAttending ?? true
                }).ToList();
            });
            // Empty reply = saved (the app shows "Saved" only then); a JSON string = why not.
            app.On("POST", "/api/matches/{matchID:int}/stat", c =>
            {
                var m = Match(c); var b = c.Body<MatchDataDTO>();
                if (m == null || b == null) return Fail(404, "The match was not found.");
                if (!RunsMatch(c, m)) return Fail(403, "Only the squad's coaches can record match events.");
                var type = new[] { "Goal", "Yellow", "Red" }.FirstOrDefault(t => string.Equals(t, b.CardGoalType, StringComparison.OrdinalIgnoreCase));
                if (type == null) return Fail(400, "Record a Goal, Yellow or Red.");
                if (!c.S.LineUps.Any(l => l.MatchID == m.ID && l.PlayerID == b.PlayerID)) return Fail(400, "That player is not in the line-up.");
                c.S.MatchStats.Add(new MatchStat { MatchID = m.ID, Minute = b.TimeOfEvent, Type = type, PlayerID = b.PlayerID, AssistID = type == "Goal" ? b.AssistID : null, AuthorID = c.Me.Id });
                if (type == "Goal") m.Goals = (m.Goals ?? 0) + 1; else m.NumberOfCards = (m.NumberOfCards ?? 0) + 1;
                return null;
            });
            app.On("GET", "/api/matches/{matchID:int}/report", c =>
            {
                var m = Match(c); var player = c.Q("playerID");
                if (m == null) return Fail(404);
                return c.S.MatchReports.Where(r => r.MatchPeriodMatchID == m.ID && (player == "" || r.PlayerID == player)).ToList();
            });
        }
    }
}
