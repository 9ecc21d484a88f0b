/*
 * Signs users in and out against the token endpoint and the API, and keeps the session in the
 * static Settings store. LoginUser and RefreshUser post form-encoded token requests to
 * Keys.AuthServer and pass the parsed tokens to SaveLoginInformation. That method stores the
 * tokens, fetches the profile through GetMe and copies it into Settings. When the incoming profile
 * belongs to a different user from the one stored, CleanPreviousMessages first wipes the local
 * message database and the MonkeyCache barrel. LogOutUser unregisters push and chat before
 * clearing tokens and profile fields, and the remaining methods are single IApiService calls.
 */
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.EF;
using FenbeTo.Mobile.Helpers;
using FenbeTo.Mobile.Services.Chat;
using MonkeyCache.LiteDB;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services
{
    public class AuthService : IAuthService
    {
        /// <summary>
        /// Injected collaborators: apiService backs the profile and account calls, while
        /// notificationService and chatService are used only by LogOutUser.
        /// </summary>
        IApiService apiService;
        INotificationService notificationService;
        IChatService chatService;

        public AuthService(IApiService apiService,
            INotificationService notificationService,
            IChatService chatService)
        {
            this.apiService = apiService;
            this.notificationService = notificationService;
            this.chatService = chatService;
        }

        /// <summary>
        /// Failures after the form is built are reported in the returned LoginResultModel rather
        /// than thrown, and Success is true only when the tokens and the profile were both saved.
        /// </summary>
        public async Task<LoginResultModel> LoginUser(LoginModel logon)
        {
            LoginResultModel resultModel = new LoginResultModel();

            using (var client = new HttpClient())
            {
                // Same client fields as RefreshUser; only grant_type and the credential fields
                // differ.
                var values = new[]
                {
                        new KeyValuePair<string, string>("client_id", "YOUR_CLIENT_ID"),
                        new KeyValuePair<string, string>("client_secret", "YOUR_CLIENT_SECRET"),
                        new KeyValuePair<string, string>("username", logon.UserName),
                        new KeyValuePair<string, string>("password", logon.Password),
                        new KeyValuePair<string, string>("grant_type", "password"),
                        new KeyValuePair<string, string>("device_id", Settings.InstanceID)
                };

                var content = new FormUrlEncodedContent(values);

                try
                {
                    HttpResponseMessage response = await client.PostAsync(Keys.AuthServer + "connect/token", content);

                    // An empty error body deserializes to null, which leaves ErrorMessage null. A
                    // body that is not valid JSON throws instead and ends in the outer catch with
                    // the generic message.
                    if (!response.IsSuccessStatusCode)
                    {
                        AuthErrorModel authErrorModel = JsonConvert.DeserializeObject<AuthErrorModel>(await response.Content.ReadAsStringAsync());

                        resultModel = new LoginResultModel
                        {
                            Success = false,
                            ErrorMessage = authErrorModel?.ErrorDescription
                        };

                        return resultModel;
                    }

                    // The whole body is read to a string and parsed as TokenResponseModel. A
                    // success body that is not valid token JSON throws here and is reported as a
                    // connection failure.
                    using (var tokenStream = await response.Content.ReadAsStreamAsync())
                    {
                        resultModel = new LoginResultModel()
                        {
                            Success = true,
                            TokenData = (TokenResponseModel)JsonConvert.DeserializeObject(new System.IO.StreamReader(tokenStream).ReadToEnd(), typeof(TokenResponseModel))
                        };
                    }

                    // If saving the profile fails, for example because GetMe throws, the access
                    // and refresh tokens just written are cleared so IsUserLoggedIn stays false.
                    // The exception is then rethrown to the outer catch, and TokenExpiresIn and
                    // TokenType keep their new values.
                    try
                    {
                        await SaveLoginInformation(resultModel, true);
                    }
                    catch
                    {
                        Settings.AccessToken = null;
                        Settings.RefreshToken = null;
                        throw;
                    }
                }
                catch (Exception)
                {
                    // Request errors, parsing errors and the rethrow above all end here with one
                    // fixed message, so a failed profile fetch also reads as a connection failure.
                    resultModel = new LoginResultModel()
                    {
                        Success = false,
                        ErrorMessage = "Failed to Connect to the server"
                    };

                    return resultModel;
                }

            }


            return resultModel;
        }

        /// <summary>
        /// Exchanges the stored refresh token for new tokens and returns false only for a
        /// non-success status. It has no try/catch, so network, parsing and profile errors
        /// propagate to the caller, and any tokens SaveLoginInformation wrote before the error stay
        /// in Settings.
        /// </summary>
        public async Task<bool> RefreshUser()
        {
            bool refreshResult = false;
            using (var client = new HttpClient())
            {
                var values = new[]
                {
                        new KeyValuePair<string, string>("client_id", "YOUR_CLIENT_ID"),
                        new KeyValuePair<string, string>("client_secret", "YOUR_CLIENT_SECRET"),
                        new KeyValuePair<string, string>("grant_type", "refresh_token"),
                        new KeyValuePair<string, string>("refresh_token", Settings.RefreshToken),
                        new KeyValuePair<string, string>("device_id", Settings.InstanceID)
                };

                var content = new FormUrlEncodedContent(values);

                var response = await client.PostAsync(Keys.AuthServer + "connect/token", content);

                if (!response.IsSuccessStatusCode)
                {
                    refreshResult = false;
                    return refreshResult;
                }
                using (var tokenStream = await response.Content.ReadAsStreamAsync())
                {
                    LoginResultModel resultModel = new LoginResultModel()
                    {
                        Success = true,
                     
                        TokenData = (TokenResponseModel)JsonConvert.DeserializeObject(new System.IO.StreamReader(tokenStream).ReadToEnd(), typeof(TokenResponseModel))
                    };

                    // The profile is fetched again on every refresh, so a changed user ID wipes
                    // local chat data here just as it does at login.
                    await SaveLoginInformation(resultModel);
                    refreshResult = true;
                }

                return refreshResult;
            }
        }

        /// <summary>
        /// The tokens are written to Settings before GetMe runs, so they are already stored when
        /// the api/me request is made.
        /// </summary>
        private async Task SaveLoginInformation(LoginResultModel resultModel, bool checkLastUser = false)
        {
            Settings.AccessToken = resultModel.TokenData.AccessToken;
            Settings.RefreshToken = resultModel.TokenData.RefreshToken;
            Settings.TokenExpiresIn = resultModel.TokenData.ExpiresIn;
            Settings.TokenType = resultModel.TokenData.TokenType;

            var me = await GetMe();

            // Must run before Settings.UserID is overwritten below, because it compares the stored
            // previous ID with the new one.
            CleanPreviousMessages(me.Id);

            Settings.UserID =  me.Id;
            Settings.ProfilePicture = me.UserPicture;
            // The first and last name are joined with a space, and a null part becomes empty:
            // FirstName "Jo" with a null LastName gives "Jo ".
            Settings.GivenName = me.FirstName + " " + me.LastName;
            Settings.Email = me.Email;
            Settings.UserName = me.UserName;
            // Roles, permissions and groups are kept as JSON strings, so readers must deserialize
            // them.
            Settings.UserRoles = JsonConvert.SerializeObject(me.Roles);
            Settings.Permissions = JsonConvert.SerializeObject(me.Permissions);
            Settings.Groups = JsonConvert.SerializeObject(me.Groups);
            Settings.Currency = me.Currency;
            Settings.SupportsInvoice = me.SupportInvoice;
            // .Value requires the profile to carry an AcademyID. A null one throws
            // InvalidOperationException after the earlier fields are stored, and LoginUser turns
            // that into a failed login.
            Settings.AcademyID = me.AcademyID.Value;
            Settings.UniqueReference = me.UniqueReference;
        }

        /// <summary>
        /// Acts only when a previous user ID is stored and differs from the incoming one, so a
        /// first login (blank ID) or a repeat login by the same user keeps all local data. In that
        /// case every message and conversation row is deleted, the session ID is reset to 0 and all
        /// MonkeyCache entries are emptied, so the next user sees none of the previous user's
        /// cached data.
        /// </summary>
        void CleanPreviousMessages(string userID)
        {
            if (!string.IsNullOrWhiteSpace(Settings.UserID) && Settings.UserID != userID)
            {
                using (FenbeToMobileContext context = new FenbeToMobileContext(Settings.DBPath))
                {
                    List<MessageDTO> messagesToRemove = context.Messages.ToList();
                    List<ConversationDTO> conversationsToRemove = context.Conversations.ToList();

                    if (messagesToRemove != null && messagesToRemove.Any())
                    {
                        context.Messages.RemoveRange(messagesToRemove);
                    }

                    if (conversationsToRemove != null && conversationsToRemove.Any())
                    {
                        context.Conversations.RemoveRange(conversationsToRemove);
                    }

                    // The save completes before the context is disposed.
                    context.SaveChanges();
                }
                Settings.CurrentSessionID = 0;
                Barrel.Current.EmptyAll();
            }
        }

        public async Task<MeDTO> GetMe()
        {
            return await apiService.GetAsync<MeDTO>("api/me");
        }

        /// <summary>
        /// The username is placed into the path exactly as given.
        /// </summary>
        public async Task<string> ResetPassword(string username)
        {
            return await apiService.PostAsync<string>($"api/accounts/resetpassword/{username}");
        }

        /// <summary>
        /// Only checks that an access token is stored and does not look at its expiry.
        /// </summary>
        public bool IsUserLoggedIn()
        {
            return !string.IsNullOrWhiteSpace(Settings.AccessToken);
        }

        /// <summary>
        /// RemoveDeviceFromHub reports errors as false, and that result is ignored here, so logout
        /// goes on even if unlinking fails. UserID and UserName are not cleared, which lets
        /// CleanPreviousMessages spot a different user at the next login. The method returns true
        /// whenever it completes.
        /// </summary>
        public async Task<bool> LogOutUser()
        {
            await notificationService.RemoveDeviceFromHub();
            await chatService?.DisconnectFromServerAsync();
            Settings.AccessToken = null;
            Settings.RefreshToken = null;
            Settings.RegistrationComplete = false;
            Settings.ProfilePicture = "";
            Settings.GivenName = "";
            Settings.UserRoles = "";
            Settings.Permissions = "";
            Settings.Groups = "";
            Settings.Email = "";

            return true;
        }

        public async Task<string> ChangePassword(ChangePasswordDTO changePasswordDTO)
        {
            return await apiService.PostAsync<ChangePasswordDTO, string>("api/me/password/update", changePasswordDTO);
        }

        public async Task<ApplicationUserDTO> UpdateUser(ApplicationUserDTO userDTO)
        {
            return await apiService.PutAsync<ApplicationUserDTO>("api/me", userDTO);
        }
    }
}
