/*
 * Sends JSON requests to the coaching API through one shared HttpClient and returns the
 * deserialized results. Successful GET bodies are kept in the MonkeyCache Barrel, keyed by
 * endpoint. Each verb method gets the client from CreateHttpClient, which checks connectivity and
 * resets the headers. It then builds the URL from Keys.CoachingApi, the endpoint and, if asked,
 * the user ID, and passes the response to HandleResponse before deserializing the body with
 * Json.NET on a background task. HandleResponse only shows messages and never throws, and the GET,
 * POST, PUT and DELETE bodies catch every exception, so a caller sees a failure only as
 * default(TResult), which is null for reference types.
 */
using FenbeTo.Mobile.Exceptions;
using FenbeTo.Mobile.Helpers;
using FenbeTo.Mobile.Resources;
using Acr.UserDialogs;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Essentials;
using MonkeyCache.LiteDB;

namespace FenbeTo.Mobile.Services
{
    public class ApiService : IApiService
    {
        /// <summary>
        /// Static, so every ApiService instance shares one client and its default headers; it is
        /// created on first use.
        /// </summary>
        private static HttpClient _instance;
        private static HttpClient HttpClientInstance
        {
            get
            {
                if (_instance == null) _instance = new HttpClient();
                return _instance;
            }
        }

        protected virtual string UserID 
        { 
            get
            {
                return _userID;
            }
            set
            {
                _userID = value;
            }
        }
        /// <summary>
        /// Copied from Settings once, when the instance is constructed, so a later change to
        /// Settings.UserID is not seen here unless the property is set; the virtual property lets a
        /// subclass supply its own value.
        /// </summary>
        private string _userID = Settings.UserID;

        private static bool _currentlyRefreshing;

        /// <summary>
        /// The cache is read only when forceRefresh is false, and the default is true, so callers
        /// must opt in to cached reads; a successful network response is written to the cache
        /// either way.
        /// </summary>
        public async Task<TResult> GetAsync<TResult>(string endpoint, bool addUserID = false, bool allowAnonymous = false, bool forceRefresh = true, TimeSpan? expiryTime = null)
        {
            try
            {
                //Check if cached data is available.
                if (!forceRefresh)
                {
                    // The cache key is the endpoint alone, without the user ID that addUserID
                    // appends; AuthService empties the whole cache when a different user signs in.
                    if (!Barrel.Current.IsExpired(key: endpoint))
                    {
                        string cachedJson = Barrel.Current.Get<string>(key: endpoint);

                        if (!string.IsNullOrWhiteSpace(cachedJson))
                        {
                            // Deserializing on a thread-pool task keeps JSON parsing off the
                            // calling thread.
                            return await Task.Run(() => JsonConvert.DeserializeObject<TResult>(cachedJson));
                        }
                    }
                }

                HttpClient client = CreateHttpClient(allowAnonymous);
                // The endpoint is appended with no separator, so the base address has to end with
                // a slash for endpoints such as api/sessions.
                string url = $"{Keys.CoachingApi}{endpoint}";
                
                if (addUserID)
                {
                    // Example: endpoint api/sessions with UserID 42 gives the base followed by
                    // api/sessions/42, while the cache key stays api/sessions.
                    url += "/" + UserID;
                }

                HttpResponseMessage result = await client.GetAsync(url);

                // HandleResponse does not throw, so an error body is still read and deserialized
                // below; if it does not fit TResult, the catch returns default.
                await HandleResponse(result);
                string responseData = await result.Content.ReadAsStringAsync();

                // Only successful, non-blank bodies other than an empty JSON array are stored, for
                // 7 days unless expiryTime is given; for example, a 200 with [] is returned but
                // not cached.
                if(result.IsSuccessStatusCode && !string.IsNullOrWhiteSpace(responseData) && !string.Equals(responseData, "[]", StringComparison.InvariantCultureIgnoreCase))
                {
                    Barrel.Current.Add(key: endpoint, data: responseData, expireIn: expiryTime ?? TimeSpan.FromDays(7));
                }

                return await Task.Run(() => JsonConvert.DeserializeObject<TResult>(responseData));
            }
            catch (ConnectivityException)
            {
                // No network access: CreateHttpClient threw before any request was sent.
                return default;
            }
            catch (Exception ex)
            {
                return default;
            }
        }

        /// <summary>
        /// Shows the loading dialog for the length of the call when showLoading is true.
        /// </summary>
        public async Task<TResult> GetAsync<TResult>(string endpoint, bool showLoading)
        {
            // Both branches use the defaults of the full overload, so the cache is bypassed, no
            // user ID is appended and the bearer token is sent.
            if (!showLoading)
            {
                return await GetAsync<TResult>(endpoint);
            }
            // Disposing the loading handle closes the dialog when the request finishes, including
            // when it throws.
            using (UserDialogs.Instance.Loading(AppResources.Loading))
            {
                return await GetAsync<TResult>(endpoint);
            }
        }

        /// <summary>
        /// Sends a null object, which Json.NET serializes as the JSON literal null, so the request
        /// body is null rather than empty.
        /// </summary>
        public Task<TResult> PostAsync<TResult>(string endpoint)
        {
            return PostAsync<object, TResult>(endpoint, null);
        }

        public Task<TResult> PutAsync<TResult>(string endpoint)
        {
            return PutAsync<object, TResult>(endpoint, null);
        }

        /// <summary>
        /// One type serves as both request and response, so the server reply is read back into the
        /// shape that was sent.
        /// </summary>
        public Task<TResult> PostAsync<TResult>(string uri, TResult data, bool addUserID = false, bool allowAnonymous = false)
        {
            return PostAsync<TResult, TResult>(uri, data, addUserID, allowAnonymous);
        }

        public async Task<TResult> PostAsync<TRequest, TResult>(string endpoint, TRequest variableObject, bool addUserID = false, bool allowAnonymous = false)
        {
            try
            {
                HttpClient client = CreateHttpClient(allowAnonymous);
                string uri = $"{Keys.CoachingApi}{endpoint}";

                if (addUserID)
                {
                    uri += "/" + UserID;
                }

                string requestData = await Task.Run(() => JsonConvert.SerializeObject(variableObject)).ConfigureAwait(false);

                StringContent content = new StringContent(requestData, Encoding.UTF8, "application/json");

                // new Uri throws on a malformed address, and the catch below turns that into
                // default.
                HttpResponseMessage result = await client.PostAsync(new Uri(uri), content);

                await HandleResponse(result);

                string responseData = await result.Content.ReadAsStringAsync().ConfigureAwait(false);

                return await Task.Run(() => JsonConvert.DeserializeObject<TResult>(responseData));
            }
            catch (ConnectivityException)
            {
                return default;
            }
            catch
            {
                return default;
            }
        }

        public Task<TResult> PutAsync<TResult>(string uri, TResult data, bool addUserID = false, bool allowAnonymous = false)
        {
            return PutAsync<TResult, TResult>(uri, data, addUserID, allowAnonymous);
        }

        public async Task<TResult> PutAsync<TRequest, TResult>(string endpoint, TRequest variableObject, bool addUserID = false, bool allowAnonymous = false)
        {
            try
            {
                HttpClient client = CreateHttpClient(allowAnonymous);
                string uri = $"{Keys.CoachingApi}{endpoint}";

                if (addUserID)
                {
                    uri += "/" + UserID;
                }

                string requestData = await Task.Run(() => JsonConvert.SerializeObject(variableObject)).ConfigureAwait(false);

                StringContent content = new StringContent(requestData, Encoding.UTF8, "application/json");

                HttpResponseMessage result = await client.PutAsync(new Uri(uri), content);

                await HandleResponse(result);

                string responseData = await result.Content.ReadAsStringAsync().ConfigureAwait(false);

                return await Task.Run(() => JsonConvert.DeserializeObject<TResult>(responseData));
            }
            catch (ConnectivityException)
            {
                return default;
            }
            catch
            {
                return default;
            }
        }

        public async Task<TResult> DeleteAsync<TResult>(string endpoint, bool addUserID = false, bool allowAnonymous = false)
        {
            try
            {
                HttpClient client = CreateHttpClient(allowAnonymous);
                string url = $"{Keys.CoachingApi}{endpoint}";

                if (addUserID)
                {
                    url += "/" + UserID;
                }

                HttpResponseMessage result = await client.DeleteAsync(url);

                await HandleResponse(result);
                string responseData = await result.Content.ReadAsStringAsync().ConfigureAwait(false);

                return await Task.Run(() => JsonConvert.DeserializeObject<TResult>(responseData));
            }
            catch (ConnectivityException)
            {
                return default;
            }
            catch
            {
                return default;
            }
        }

        /// <summary>
        /// Runs at the start of every request and throws ConnectivityException unless the device
        /// reports full internet access, so constrained or local-only connections count as offline.
        /// </summary>
        private HttpClient CreateHttpClient(bool allowAnonymous = false)
        {
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                throw new ConnectivityException();
            }

            // The client is shared, so the Accept list is cleared first; adding without clearing
            // would stack another application/json entry on each call.
            HttpClientInstance.DefaultRequestHeaders.Accept.Clear();
            HttpClientInstance.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

            if (!allowAnonymous)
            {
                // The token is read from Settings on each call, so a newly stored token applies to
                // the next request.
                HttpClientInstance.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Settings.AccessToken);
            }

            return HttpClientInstance;
        }

        /// <summary>
        /// Reacts only to 403 and 401, with a toast or an alert; any other failure status passes
        /// silently, and the caller continues as usual.
        /// </summary>
        private async Task HandleResponse(HttpResponseMessage response)
        {
            if (!response.IsSuccessStatusCode)
            {
                string res = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                switch (response.StatusCode)
                {
                    case HttpStatusCode.Forbidden:
                        UserDialogs.Instance.Toast(AppResources.NoPermission);
                        break;

                    case HttpStatusCode.Unauthorized:

                        // The expiry alert appears only when a token is stored, so a 401 while
                        // signed out shows nothing.
                        if (!string.IsNullOrWhiteSpace(Settings.AccessToken))
                        {
                            UserDialogs.Instance.Alert(AppResources.AccessExpired);
                        }

                        if (!_currentlyRefreshing)
                        {
                            _currentlyRefreshing = true;
                            _currentlyRefreshing = false;
                        }
                        break;
                }
            }
        }
    }
}
