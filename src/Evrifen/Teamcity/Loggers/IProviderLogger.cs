/*
 * Three message levels a provider logs: info, warning and error.
 */
namespace Evrifen.Teamcity.Loggers
{
    public interface IProviderLogger
    {
        void Info(string message);

        void Warning(string message);

        void Error(string message);
    }
}
