using System;

namespace FenbeTo.Models
{
    public class DivisionType
    {
        /// <summary>
        /// Division refers to these rows through DivisionTypeID.
        /// </summary>
        public int ID { get; set; }
        public string Name { get; set; }
    }
}
