// Plain stand-in for the ArcMap host: the program's start (bin/ArcMap.exe, run as `MONO_IOMAP=all mono bin/ArcMap.exe`
// under an X display). `--exit-after-start` starts everything, prints what was loaded and exits.
using System;
using System.Linq;
using System.Threading;

namespace ArcMap
{
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            bool exitAfterStart = args.Contains("--exit-after-start");
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetUnhandledExceptionMode(System.Windows.Forms.UnhandledExceptionMode.CatchException);
            System.Windows.Forms.Application.ThreadException += (s, e) => Registrar.Log("unhandled: " + e.Exception);

            var host = new Host();
            var window = new MainForm(host);
            host.Start();
            window.Build();
            if (exitAfterStart)
            {
                Console.WriteLine(host.Describe());
                host.Shutdown();
                window.Dispose();
                return 0;
            }
            System.Windows.Forms.Application.Run(window);
            return 0;
        }
    }
}
