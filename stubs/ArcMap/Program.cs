// Plain stand-in for the ArcMap host: the program's start (bin/ArcMap.exe, run as `MONO_IOMAP=all mono bin/ArcMap.exe`
// under an X display). `--exit-after-start` starts everything, prints what was loaded and exits; nobody being there
// to answer, the dialogs the plug-ins show meanwhile are closed and named in the output.
using System;
using System.Linq;
using System.Windows.Forms;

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
            Timer dialogCloser = exitAfterStart ? CloseDialogs(window) : null;
            host.Start();
            window.Build();
            if (exitAfterStart)
            {
                Console.WriteLine(host.Describe());
                host.Shutdown();
                dialogCloser.Dispose();
                window.Dispose();
                return 0;
            }
            System.Windows.Forms.Application.Run(window);
            return 0;
        }

        /// <summary>Closes every window but the main one as soon as it shows (a modal dialog's loop still runs the timer).</summary>
        private static Timer CloseDialogs(Form mainWindow)
        {
            var timer = new Timer { Interval = 250 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f != mainWindow && f.Visible).ToList())
                {
                    Console.WriteLine($"dialog closed: \"{form.Text}\"");
                    form.Close();
                }
            };
            timer.Start();
            return timer;
        }
    }
}
