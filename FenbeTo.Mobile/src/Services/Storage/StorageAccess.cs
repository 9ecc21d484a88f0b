namespace FenbeTo.Mobile.Services.Storage
{
    /// <summary>
    /// Common base of the storage accessors.
    /// </summary>
    public abstract class StorageAccess
    {
    }
}
