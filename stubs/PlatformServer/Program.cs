// Stand-in for the central platform (中心平台替身), for tests and local runs only:
// dotnet run --project stubs/PlatformServer -- [prefix, default http://127.0.0.1:8080/] [data file, default platform-data.json beside the exe]
using System;
using System.Threading;

namespace PlatformServer
{
    internal static class Program
    {
        /// <summary>
        /// Starts the stand-in and runs until Enter, Ctrl+C or SIGTERM.
        /// </summary>
        private static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8080/";
            string dataFile = args.Length > 1 ? args[1] : PlatformHost.DefaultDataFile;
            var stop = new ManualResetEventSlim();
            using (var host = new PlatformHost(prefix, dataFile))
            {
                host.Start();
                Console.WriteLine($"Platform stand-in listening on {host.Prefix}, data {dataFile}");
                Console.CancelKeyPress += (s, e) =>
                {
                    e.Cancel = true;
                    stop.Set();
                };
                AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
                if (!Console.IsInputRedirected)
                {
                    new Thread(() =>
                    {
                        Console.ReadLine();
                        stop.Set();
                    }) { IsBackground = true }.Start();
                }
                stop.Wait();
            }
        }
    }
}
