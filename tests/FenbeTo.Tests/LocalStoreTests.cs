using System;
using System.IO;
using System.Linq;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.EF;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace FenbeTo.Tests
{
    public class LocalStoreTests
    {
        [Fact]
        public void AMessageSavedOnANewDatabaseIsReadBackWithItsConversation()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db3");
            using (var db = new FenbeToMobileContext(path))
            {
                var conversation = new ConversationDTO { FriendID = 4, SenderName = "Coach Carter" };
                db.Conversations.Add(conversation);
                db.SaveChanges();
                db.Messages.Add(new MessageDTO { ID = "u1-1", ConversationID = conversation.ID, Text = "Training at six", State = MessageState.Sent });
                db.SaveChanges();
            }

            using (var db = new FenbeToMobileContext(path))
            {
                ConversationDTO read = db.Conversations.Include(c => c.Messages).Single();
                Assert.Equal("Coach Carter", read.SenderName);
                MessageDTO message = Assert.Single(read.Messages);
                Assert.Equal("Training at six", message.Text);
                Assert.Equal(MessageState.Sent, message.State);

                db.Conversations.Remove(read);
                db.SaveChanges();
                Assert.Empty(db.Messages);
            }
        }
    }
}
