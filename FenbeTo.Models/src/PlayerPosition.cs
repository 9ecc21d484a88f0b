using System;

namespace FenbeTo.Models
{
    public class PlayerPosition
    {
        public string Name { get; set; }
        /// <summary>
        /// Stored as strings, so the model does not check the colour format.
        /// </summary>
        public string BaseColour { get; set; }
        public string TextColour { get; set; }
    }
}
