/*
 * Declares fetching alerts and resolving one by ID, which answers with a string.
 */
using FenbeTo.DTO.Shared;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services
{
    public interface IAlertService
    {
        Task<List<AlertDTO>> GetAlerts();
        Task<string> ResolveAlert(int alertID);
    }
}
