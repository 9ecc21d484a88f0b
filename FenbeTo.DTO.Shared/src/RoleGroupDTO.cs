/*
 * Transfers a role group's ID, SystemName and Name.
 */
namespace FenbeTo.DTO.Shared
{
    public class RoleGroupDTO
    {

        public int ID { get; set; }
        public string SystemName { get; set; }
        public string Name { get; set; }
    }
}
