/*
 * Manages this device's push registration with the API. GetRegistrationID obtains an ID and stores
 * it in Settings. CreateUpdateRegistration posts the device registration and, on a "Gone" reply,
 * fetches a fresh ID and posts again. RemoveDeviceFromHub unlinks the stored ID.
 */
using FenbeTo.DTO.Core;
using FenbeTo.Mobile.Helpers;
using System;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services
{
    public class NotificationService : INotificationService
    {
        IApiService apiService;

        public NotificationService(IApiService apiService)
        {
            this.apiService = apiService;
        }
        /// <summary>
        /// Any failure returns an empty string and leaves the stored ID unchanged.
        /// </summary>
        public async Task<string> GetRegistrationID()
        {
            try
            {
                string registrationID = await apiService.GetAsync<string>($"api/notifications");
                Settings.PushRegistrationID = registrationID;
                return registrationID;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Replies are matched exactly and case-sensitively. Any other reply, or an empty new ID
        /// after "Gone", gives false.
        /// </summary>
        public async Task<bool> CreateUpdateRegistration(DeviceRegistration notification)
        {
            string result = await apiService.PostAsync<DeviceRegistration,string>($"api/notifications", notification);

            if (result == "Successful")
            {
                return true;
            }
            else if(result == "Gone")
            {
                string newRegID = await GetRegistrationID();
                if (!string.IsNullOrWhiteSpace(newRegID)) {
                    notification.RegistrationId = newRegID;
                    if (await CreateUpdateRegistration(notification)) {
                        return true;
                    }
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Errors are swallowed and reported as false; a null stored ID leaves the path ending in
        /// unlink/.
        /// </summary>
        public async Task<bool> RemoveDeviceFromHub()
        {
            try
            {
                await apiService.PostAsync<string>($"api/notifications/unlink/" + Settings.PushRegistrationID);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
