/*
 * Holds a postal address as up to three lines plus city, county, post code and country, keyed by
 * ID.
 */
namespace FenbeTo.DTO.Shared
{
    public class UserAddressDTO
    {
        public int ID { get; set; }
        public string FirstLineAddress { get; set; }
        public string SecondLineAddress { get; set; }
        public string ThirdLineAddress { get; set; }
        public string City { get; set; }
        public string County { get; set; }
        public string PostCode { get; set; }
        public string Country { get; set; }
    }
}
