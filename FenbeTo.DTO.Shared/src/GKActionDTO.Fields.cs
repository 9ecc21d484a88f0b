namespace FenbeTo.DTO.Shared
{
    public partial class GKActionDTO
    {
        /// <summary>Names of the fields, passed to PropertyModified.</summary>
        public static class Fields
        {
            public const string ID = "ID";
            public const string Name = "Name";
        }
    }
}
