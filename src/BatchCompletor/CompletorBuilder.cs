/*
 * Base for batch completors: it keeps the start and offset passed at construction and a shared
 * static logger, and leaves the work to Compute.
 */
using Evrifen.Teamcity.Loggers;
using NLog;

namespace BatchCompletor
{
    public abstract class CompletorBuilder
    {
        protected static readonly IProviderLogger Logger = new TeamcityLogger(NLog.LogManager.GetCurrentClassLogger());

        protected CompletorBuilder(int start, int offset)
        {
            Start = start;
            OffSet = offset;
        }

        protected readonly int Start;
        protected readonly int OffSet;
        public abstract void Compute();
    }
}
