// Stand-in for Prism.DryIoc.Forms (not served here): the application base App derives from.
namespace Prism.DryIoc
{
    public abstract class PrismApplication : PrismApplicationBase
    {
        protected PrismApplication(IPlatformInitializer initializer) : base(initializer)
        {
        }
    }
}

// The app names this namespace in one `using` and uses nothing from it.
namespace DryIoc
{
    internal static class NamespaceHolder
    {
    }
}
