// Stand-in for the app's SignalR chat hub at /chathub.
// Contract (default JSON hub protocol; the user is the bearer token's, from the Authorization header or ?access_token=):
//   client → server
//     SendMessage(MessageDTO m) : string  The server sets FromID/FromName/FromImage (the caller), DateSent (UTC now) and
//         State = Sent (1); it keeps the client's ID (or makes "{FromID}-{yyMMddHHmmssff}"). IsGroup=false: ToID must be
//         an accepted friend, GroupID becomes the friendship id; IsGroup=true: the caller must be a member of group GroupID.
//         Forwarded as ReceiveMessage to the other person / the other members, never echoed to the sender.
//         Returns the message ID, or "" when refused. Resending an ID already stored returns it without sending again.
//     SendAlert(string text)  → ReceiveAlert(text) to the other connected users of the caller's academy.
//     SendMessageStatus(string messageID, int state)  (MessageState, by a recipient) → ReceiveMessageStatus(messageID, state)
//         to the message's sender.
//   server → client: ReceiveMessage(MessageDTO), ReceiveAlert(string), ReceiveMessageStatus(string messageID, int state).
//   A recipient who is not connected gets the messages on connecting, and a push (NotType NewMessage) in the outbox.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FenbeTo.DTO.Shared;
using Microsoft.AspNetCore.SignalR;
using static FenbeTo.Server.Program;

namespace FenbeTo.Server
{
    public class ChatHub : Hub
    {
        static readonly Dictionary<string, int> Online = new Dictionary<string, int>();

        public override async Task OnConnectedAsync()
        {
            List<MessageDTO> waiting;
            lock (Store.Lock)
            {
                Online[Context.UserIdentifier] = Online.GetValueOrDefault(Context.UserIdentifier) + 1;
                waiting = S.Undelivered.Where(x => x.Item1 == Context.UserIdentifier).Select(x => x.Item2).ToList();
                S.Undelivered.RemoveAll(x => x.Item1 == Context.UserIdentifier);
            }
            foreach (var m in waiting) await Clients.Caller.SendAsync("ReceiveMessage", m);
            await base.OnConnectedAsync();
        }

        public override Task OnDisconnectedAsync(Exception exception)
        {
            lock (Store.Lock)
                if (--Online[Context.UserIdentifier] <= 0) Online.Remove(Context.UserIdentifier);
            return base.OnDisconnectedAsync(exception);
        }

        public async Task<string> SendMessage(MessageDTO m)
        {
            List<string> live;
            lock (Store.Lock)
            {
                var me = S.U(Context.UserIdentifier);
                if (m == null || me == null || string.IsNullOrWhiteSpace(m.Text) && string.IsNullOrWhiteSpace(m.FileURL)) return "";
                if (!string.IsNullOrEmpty(m.ID) && S.Messages.Any(x => x.ID == m.ID && x.FromID == me.Id)) return m.ID;
                List<string> to; string groupName = null;
                if (m.IsGroup)
                {
                    var g = S.Groups.FirstOrDefault(x => x.ID == m.GroupID && !x.IsDeleted);
                    if (g == null || !S.GroupMembers.Any(x => x.GroupID == g.ID && x.UserID == me.Id)) return "";
                    to = S.GroupMembers.Where(x => x.GroupID == g.ID && x.UserID != me.Id).Select(x => x.UserID).ToList();
                    groupName = g.Name; m.ToID = null;
                }
                else
                {
                    var f = S.Friendships.FirstOrDefault(x => x.FriendshipStatusID == 3 &&
                        (x.RequestingFriendID == me.Id && x.RequestedFriendID == m.ToID || x.RequestedFriendID == me.Id && x.RequestingFriendID == m.ToID));
                    if (f == null) return "";
                    m.GroupID = f.ID; to = new List<string> { m.ToID };
                }
                if (string.IsNullOrEmpty(m.ID) || S.Messages.Any(x => x.ID == m.ID))
                {
                    var stem = $"{me.Id}-{DateTime.UtcNow:yyMMddHHmmssff}";
                    m.ID = stem;
                    for (var n = 2; S.Messages.Any(x => x.ID == m.ID); n++) m.ID = stem + "-" + n;
                }
                m.FromID = me.Id; m.FromName = me.Name; m.FromImage = me.Image; m.DateSent = DateTime.UtcNow; m.State = MessageState.Sent;
                S.Messages.Add(m);
                live = to.Where(Online.ContainsKey).ToList();
                var away = to.Except(live).ToList();
                S.Undelivered.AddRange(away.Select(u => (u, m)));
                S.Push(away, "NewMessage", me.Name, string.IsNullOrWhiteSpace(m.Text) ? "Sent a picture" : m.Text, groupName, m.IsGroup, m.GroupID);
            }
            if (live.Count > 0) await Clients.Users(live).SendAsync("ReceiveMessage", m);
            return m.ID;
        }

        public async Task SendAlert(string text)
        {
            List<string> to;
            lock (Store.Lock)
            {
                var me = S.U(Context.UserIdentifier);
                to = S.Users.Where(u => u.AcademyID == me.AcademyID && u != me && Online.ContainsKey(u.Id)).Select(u => u.Id).ToList();
            }
            if (to.Count > 0 && !string.IsNullOrWhiteSpace(text)) await Clients.Users(to).SendAsync("ReceiveAlert", text);
        }

        public async Task SendMessageStatus(string messageID, int state)
        {
            MessageDTO m;
            lock (Store.Lock)
            {
                var me = Context.UserIdentifier;
                m = S.Messages.FirstOrDefault(x => x.ID == messageID &&
                    (x.IsGroup ? S.GroupMembers.Any(g => g.GroupID == x.GroupID && g.UserID == me) && x.FromID != me : x.ToID == me));
                if (m == null || state <= (int)m.State) return;
                m.State = (MessageState)state;
            }
            await Clients.User(m.FromID).SendAsync("ReceiveMessageStatus", messageID, state);
        }
    }
}
