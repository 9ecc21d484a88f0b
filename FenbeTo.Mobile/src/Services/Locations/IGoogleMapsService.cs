/*
 * Declares place search by text and a place details lookup by the place ID string.
 */
using FenbeTo.DTO.Core;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services.Locations
{
    public interface IGoogleMapsService
    {
        Task<GooglePlaceAutoCompleteResult> GetPlaces(string text);

        Task<GooglePlace> GetPlaceDetails(string placeId);
    }
}
