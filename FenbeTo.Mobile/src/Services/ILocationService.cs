/*
 * Declares listing, fetching, creating and updating locations; the update takes the ID apart from
 * the DTO and returns a LocationDTO.
 */
using FenbeTo.DTO.Shared;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services
{
    public interface ILocationService
    {
        Task<List<LocationDTO>> GetLocations();

        Task<LocationDTO> GetLocation(int locationID);

        Task<LocationDTO> CreateLocation(LocationDTO locationDTO);

        Task<LocationDTO> UpdateLocation(int locationID, LocationDTO locationDTO);
    }
}
