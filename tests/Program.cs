using System;
using System.Runtime.InteropServices;
using Xunit.Runner.InProc.SystemConsole;

namespace Torvoza.Eip.Tests
{
    static class Program
    {
        [DllImport("libc")]
        private static extern void _exit(int status);

        /// <summary>
        /// Runs the tests, then ends the process at once: Mono 6.8 can crash while it shuts down
        /// beside the runner's exit watchdog thread, which would turn a green run red.
        /// </summary>
        static int Main(string[] args)
        {
            int result = ConsoleRunner.Run(args).GetAwaiter().GetResult();
            Console.Out.Flush();
            Console.Error.Flush();
            _exit(result);
            return result;
        }
    }
}
