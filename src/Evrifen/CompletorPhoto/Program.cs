/*
 * Logs argument 1 as a TeamCity build message, then processes it with integer arguments 3 and 5.
 */
using System;

namespace Evrifen.CompletorPhoto
{
    class Program
    {
        static void Main(string[] args)
        {
            var completor = new CompletorProcessor();

            Console.Write($@"##teamcity[message text='{args[1]}']");
            // Needs at least six arguments, and int.Parse throws if argument 3 or 5 is not an
            // integer.
            completor.Process(args[1], int.Parse(args[3]), int.Parse(args[5]));
        }
    }
}
