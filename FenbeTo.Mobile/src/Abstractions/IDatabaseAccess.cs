namespace FenbeTo.Mobile.Abstractions
{
    /// <summary>
    /// Where the platform keeps the app's local database and cache.
    /// </summary>
    public interface IDatabaseAccess
    {
        string FileName { get; }
        string BarrelApplicationID { get; }
        string GetLocalFilePath(string filePath);
    }
}
