/*
 * Lists message content kinds with fixed integer values; Text, zero, is the default.
 */
namespace FenbeTo.DTO.Shared
{
    public enum MessageType
    {
        Text = 0,
        VoiceNote = 1,
        Picture = 2,
        Video = 3,
        GIF = 4,
        Alert = 5,
        Contact = 6,
        Event = 7,
        Location = 8,
    }
}
