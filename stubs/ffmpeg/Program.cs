// Plain stand-in launcher for ffmpeg.exe: 018's ShapefileLoader.MakeMovieUsingFfmpeg starts ffmpeg.exe from
// the plug-in's folder (bin/). This program hands the call on to the real ffmpeg of the machine (Debian's
// /usr/bin/ffmpeg, else "ffmpeg" on the PATH) with the same arguments, passes ffmpeg's error output on
// without empty lines (the caller stops reading at the first empty line, and ffmpeg must never block on a
// full pipe) and ends with ffmpeg's exit code.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace FfmpegLauncher
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string ffmpeg = FindFfmpeg();
            if (ffmpeg == null)
            {
                Console.Error.WriteLine("ffmpeg.exe: Debian's ffmpeg is not installed (apt-get install ffmpeg)");
                return 127;
            }
            var startInfo = new ProcessStartInfo(ffmpeg, string.Join(" ", args.Select(Quote)))
            {
                UseShellExecute = false,
                RedirectStandardError = true
            };
            using (Process process = Process.Start(startInfo))
            {
                string line;
                while ((line = process.StandardError.ReadLine()) != null)
                {
                    if (line.Trim().Length > 0)
                    {
                        Console.Error.WriteLine(line);
                    }
                }
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        private static string FindFfmpeg()
        {
            if (File.Exists("/usr/bin/ffmpeg"))
            {
                return "/usr/bin/ffmpeg";
            }
            foreach (string directory in (Environment.GetEnvironmentVariable("PATH") ?? "").Split(Path.PathSeparator))
            {
                string candidate = Path.Combine(directory, "ffmpeg");
                if (directory.Length > 0 && File.Exists(candidate))
                {
                    return candidate;
                }
            }
            return null;
        }

        /// <summary>One argument for Mono's command line, which is split the way a POSIX shell splits words: in single quotes.</summary>
        private static string Quote(string argument)
        {
            return "'" + argument.Replace("'", "'\\''") + "'";
        }
    }
}
