namespace FenbeTo.Mobile.Abstractions
{
    /// <summary>
    /// Base address of the web content shipped with the app.
    /// </summary>
    public interface IBaseURL
    {
        string Get();
    }
}
