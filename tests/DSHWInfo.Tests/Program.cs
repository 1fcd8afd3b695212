using System;
using Xunit.Runner.InProc.SystemConsole;

namespace DSHWInfo.Tests
{
    // xunit's own entry point, but leaving by Environment.Exit: when Main just returns, Mono at
    // times aborts the runner's thread-pool watcher mid Task.Delay and crashes (exit 134) after
    // all tests have passed.
    static class Program
    {
        static int Main(string[] args)
        {
            int result = ConsoleRunner.Run(args).GetAwaiter().GetResult();
            Environment.Exit(result);
            return result;
        }
    }
}
