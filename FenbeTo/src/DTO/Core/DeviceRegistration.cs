namespace FenbeTo.DTO.Core
{
    /// <summary>A device's push registration: the push service's token (Handle) and its platform.</summary>
    public class DeviceRegistration
    {
        public string RegistrationId { get; set; }
        public string Platform { get; set; }
        public string Handle { get; set; }
    }
}
