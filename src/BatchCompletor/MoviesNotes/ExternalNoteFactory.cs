/*
 * Builds an ExternalNote from one HTML node. Compute reads the node's href as the site URL, then
 * uses the note pattern and the site pattern as XPath queries to read the rating text and the site
 * name. IsReady reports whether all three values were filled. Callers construct the factory with
 * the node and both patterns, call Compute, then check IsReady before using Model.
 */
using Common.SharedObject;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;
using Evrifen.Teamcity.Loggers;
using NLog;


namespace BatchCompletor.MoviesNotes
{
    public class ExternalNoteFactory
    {
        public ExternalNote Model { get; }
        protected static readonly IProviderLogger Logger = new TeamcityLogger(LogManager.GetCurrentClassLogger());

        private readonly HtmlNode _node;

        private readonly string _notePattern;
        private readonly string _sitePattern;

        private ExternalNoteFactory()
        {
            Model = new ExternalNote();
        }

        public ExternalNoteFactory(
            HtmlNode node,
            string notePattern,
            string sitePattern) : this()
        {
            _node = node;
            _notePattern = notePattern;
            _sitePattern = sitePattern;
        }

        /// <summary>
        /// A missing href only logs a warning. A missing note node returns before the site node is
        /// read, which leaves Site empty, so IsReady is false.
        /// </summary>
        public void Compute()
        {
            if (_node.Attributes["href"] == null)
            {
                Logger.Warning("current node has not href");
            }
            else
            {
                Model.UrlSite = _node.Attributes["href"].Value;
            }

            var nodeRating = _node.SelectSingleNode(_notePattern);
            if (nodeRating == null) return;
            Model.Note = Utility.InnerTextCleaner(nodeRating.InnerText);

            var nodeSite = _node.SelectSingleNode(_sitePattern);
            if (nodeSite == null) return;
            Model.Site = Utility.InnerTextCleaner(nodeSite.InnerText);
        }

        public bool IsReady()
        {
            return !Model.Site.IsNullOrEmpty()
                && !Model.Note.IsNullOrEmpty()
                && !Model.UrlSite.IsNullOrEmpty();


        }
    }
}
