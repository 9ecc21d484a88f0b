/*
 * Holds a registration league's name, flags and image, with its divisions as a sequence of
 * DivisionDTO and no mapper attached.
 */
using System.Collections.Generic;

namespace FenbeTo.DTO.Shared
{
    public class RegistrationLeagueDTO
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public bool IsActive { get; set; }

        public string Image { get; set; }

        public bool UseMBO { get; set; }
        public IEnumerable<DivisionDTO> Divisions { get; set; }
    }
}
