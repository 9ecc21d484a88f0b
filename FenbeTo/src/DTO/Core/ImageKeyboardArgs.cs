/*
 * Event arguments that carry an image path and its caption to handlers.
 */
using System;

namespace FenbeTo.DTO.Core
{
    public class ImageKeyboardArgs : EventArgs
    {
        public string Path { get; set; }

        public string Caption { get; set; }
    }
}
