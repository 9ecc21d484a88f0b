/*
 * A role group with an id, a SystemName and a Name.
 */
using System;

namespace FenbeTo.Models
{
    public class RoleGroup
    {
        public int ID { get; set; }
        public string SystemName { get; set; }
        public string Name { get; set; }
    }
}
