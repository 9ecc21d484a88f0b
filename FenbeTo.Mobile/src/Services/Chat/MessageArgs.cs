using FenbeTo.DTO.Shared;
using System;

namespace FenbeTo.Mobile.Services.Chat
{
    /// <summary>
    /// An incoming chat message, as IChatService.MessageReceived hands it on.
    /// </summary>
    public class MessageArgs : EventArgs
    {
        public MessageDTO Message { get; set; }
    }
}
