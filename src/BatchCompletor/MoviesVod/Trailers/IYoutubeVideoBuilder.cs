using Common.SharedObject;
using HtmlAgilityPack;

namespace BatchCompletor.MoviesVod.Trailers
{
    /// <summary>
    /// The existing summary says the element may be null or empty; implementations should still
    /// return a Video for it, with the base link format receiving the parsed id.
    /// </summary>
    public interface IYoutubeVideoBuilder
    {
        /// <summary>
        /// matches needed informations for given nonecesseraly empty or null element node and base URI format (should format as 'https://www.youtube.com{0}')
        /// </summary>
        /// <param name="element">document element needed from which parse Video Youtube Id</param>
        /// <param name="baselink">URI format to with parsed Video youtube ID with which create full link</param>
        /// <returns>Video object</returns>
        Video Build(HtmlNode element, string baselink);
    }
}
