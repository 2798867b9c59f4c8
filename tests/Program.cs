using System.Threading;
using Xunit.Runner.InProc.SystemConsole;

namespace Tests
{
    static class Program
    {
        static int Main(string[] args)
        {
            int rc = ConsoleRunner.Run(args).GetAwaiter().GetResult();
            // The runner then starts a timer on the thread pool; under Mono, a timer started while
            // the runtime shuts down aborts the process, so it is given time to start first.
            Thread.Sleep(500);
            return rc;
        }
    }
}
