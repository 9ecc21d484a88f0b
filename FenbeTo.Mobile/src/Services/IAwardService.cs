/*
 * Declares one call assigning a player award within a session by ID.
 */
using FenbeTo.DTO.Shared;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services
{
    public interface IAwardService
    {
        Task<PlayerAwardDTO> CoachAssignAward(int sessionID, PlayerAwardDTO playerAward);
    }
}
