/*
 * Plain holder of a URI, a SAS string and a container name.
 */
namespace FenbeTo.DTO.Core
{
    public class SASDTO
    {
        public string URI { get; set; }
        public string SAS { get; set; }
        public string Container { get; set; }
    }
}
