/*
 * Declares device registration calls: getting an ID, creating or updating a registration, and
 * removing the device.
 */
using FenbeTo.DTO.Core;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services
{
    public interface INotificationService
    {
        Task<string> GetRegistrationID();

        Task<bool> CreateUpdateRegistration(DeviceRegistration notification);

        Task<bool> RemoveDeviceFromHub();
    }
}
