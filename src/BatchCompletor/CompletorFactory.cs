/*
 * Base for batch jobs that each run through Compute. It holds a start and offset fixed at
 * construction, plus one static logger shared by every instance.
 */
using Evrifen.Teamcity.Loggers;
using NLog;

namespace BatchCompletor
{
    public abstract class CompletorFactory
    {
        protected readonly int Start;
        protected readonly int OffSet;

        protected static readonly IProviderLogger Logger = new TeamcityLogger(LogManager.GetCurrentClassLogger());

        public abstract void Compute();

        protected CompletorFactory(int start, int offset)
        {
            Start = start;
            OffSet = offset;
        }
    }
}
