/*
 * Declares a generic HTTP-style client with get, post, put and delete calls, each returning a
 * caller-chosen result type for an endpoint string.
 */
using System;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services
{
    public interface IApiService
    {
        /// <summary>
        /// By default no user ID is added, anonymous access is off and forceRefresh is true;
        /// expiryTime is optional.
        /// </summary>
        Task<TResult> GetAsync<TResult>(string endpoint, bool addUserID = false, bool allowAnonymous = false, bool forceRefresh = true, TimeSpan? expiryTime = null);
        Task<TResult> GetAsync<TResult>(string endpoint, bool showLoading);

        /// <summary>
        /// This overload sends and returns the same type; the two-type overload below lets the
        /// request and result types differ.
        /// </summary>
        Task<TResult> PostAsync<TResult>(string endpoint, TResult variableObject, bool addUserID = false, bool allowAnonymous = false);
        Task<TResult> PostAsync<TRequest, TResult>(string endpoint, TRequest variableObject, bool addUserID = false, bool allowAnonymous = false);
        /// <summary>
        /// For calls whose endpoint carries everything; the body is JSON null.
        /// </summary>
        Task<TResult> PostAsync<TResult>(string endpoint);

        Task<TResult> PutAsync<TResult>(string endpoint, TResult variableObject, bool addUserID = false, bool allowAnonymous = false);
        Task<TResult> PutAsync<TRequest, TResult>(string endpoint, TRequest variableObject, bool addUserID = false, bool allowAnonymous = false);
        /// <summary>
        /// Like the body-less post overload, it takes only the endpoint.
        /// </summary>
        Task<TResult> PutAsync<TResult>(string endpoint);

        Task<TResult> DeleteAsync<TResult>(string endpoint, bool addUserID = false, bool allowAnonymous = false);
    }
}
