/*
 * Entry point that runs CompletorProcessor and logs any exception, including bad indexes or parse
 * errors, instead of rethrowing.
 */
using System;
using BatchCompletor;
using Evrifen.Teamcity.Loggers;
using NLog;

namespace BatchCompletor
{
    class Program
    {
        private static readonly IProviderLogger Logger = new TeamcityLogger(NLog.LogManager.GetCurrentClassLogger());

        static void Main(string[] args)
        {
            try
            {
                // Arguments may arrive as one space-joined string. Either way, mode, start and
                // offset are read from indexes 1, 3 and 5.
                var arg = args.Length == 1 ? args[0].Split(' ') : args;

                var process = new CompletorProcessor();
                Logger.Info($"{arg[1]}");
                process.Process(arg[1], int.Parse(arg[3]), int.Parse(arg[5]));
            }
            catch (Exception e)
            {
                Logger.Error(e.ToString());
            }
        }
    }
}
