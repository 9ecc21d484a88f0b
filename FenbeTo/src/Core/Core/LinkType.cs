/*
 * Kinds of link, implicitly numbered from Video as 0 to Other as 5.
 */
namespace FenbeTo.Core.Core
{
    public enum LinkType { 
        Video,
        Images,
        Audio,
        NewsArticle,
        Interviews,
        Other
    }
}
