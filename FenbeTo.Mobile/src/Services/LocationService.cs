/*
 * Creates, reads, lists and updates locations through the api/locations endpoints, passing each
 * request to IApiService and returning its deserialized result. None of these calls takes
 * forceRefresh, so reads use whatever defaults GetAsync applies.
 */
using FenbeTo.DTO.Shared;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services
{
    public class LocationService : ILocationService
    {
        IApiService apiService;
        public LocationService(IApiService apiService)
        {
            this.apiService = apiService;
        }

        public async Task<LocationDTO> CreateLocation(LocationDTO locationDTO)
        {
            return await apiService.PostAsync<LocationDTO>($"api/locations", locationDTO);
        }
        public async Task<LocationDTO> GetLocation(int locationID)
        {
            return await apiService.GetAsync<LocationDTO>($"api/locations/{locationID}");
        }


        public async Task<List<LocationDTO>> GetLocations()
        {
            return await apiService.GetAsync<List<LocationDTO>>($"api/locations");
        }

        /// <summary>
        /// The ID goes in the path and the DTO is sent as the PUT body.
        /// </summary>
        public async Task<LocationDTO> UpdateLocation(int locationID, LocationDTO locationDTO)
        {
            return await apiService.PutAsync<LocationDTO>($"api/locations/{locationID}", locationDTO);
        }

    }
}
