/*
 * Generic result envelope with a success flag, numeric code, message and string payload.
 */
using System;
namespace FenbeTo.DTO.Shared
{
   public class DataReturn
    {

        public Boolean Status { get; set; }
        public int StatusCode { get; set; }
        public string StatusMessage { get; set; }
        public String Data { get; set; }


    }
}
