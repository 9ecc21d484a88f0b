/*
 * Wraps the API service for alerts: GetAlerts reads the list from api/alerts without the loading
 * option, and ResolveAlert sends a PUT to api/alerts/{id} and returns the string response.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.Helpers;

namespace FenbeTo.Mobile.Services
{
	public class AlertService : IAlertService
	{
		private readonly IApiService apiService;

		public AlertService(IApiService apiService)
		{
			this.apiService = apiService;
		}

		public async Task<List<AlertDTO>> GetAlerts()
		{
			return await apiService.GetAsync<List<AlertDTO>>("api/alerts", showLoading: false);
		}

		public async Task<string> ResolveAlert(int alertID)
		{
			return await apiService.PutAsync<string>($"api/alerts/{alertID}");
		}
	}
}
