namespace FenbeTo.Mobile.Abstractions
{
    /// <summary>
    /// The feature switches of this build, set by the platform project.
    /// </summary>
    public interface IWhitelabelService
    {
        IWhiteLabelModel WhiteLabel { get; set; }
    }
}
