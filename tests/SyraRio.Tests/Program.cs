using System;
using Xunit.Runner.InProc.SystemConsole;

namespace SyraRio.Tests
{
    static class Program
    {
        /// <summary>
        /// Runs the tests as the generated entry point would, but without the runner's exit
        /// watchdog, whose timer can crash Mono while the process shuts down.
        /// </summary>
        static int Main(string[] args)
        {
            using (ConsoleRunner runner = new ConsoleRunner(args, typeof(Program).Assembly))
                return runner.EntryPoint(Console.In, Console.Out).GetAwaiter().GetResult();
        }
    }
}
