/*
 * Appends time-stamped lines to every registered log file, or to Evdania.log in the temporary
 * folder while none is registered. AddFile and Log.Message share one lock, so registering cannot
 * change the list mid-write and concurrent messages don't interleave.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Evdania.IO
{
    /// <summary>
    /// The program's log: messages and exceptions appended with a time stamp to the log files
    /// added (by default Evdania.log in the temporary folder).
    /// </summary>
    public static class Logger
    {
        private static readonly object s_Lock = new object();
        private static readonly List<string> s_Files = new List<string>();

        /// <summary>Writes the log (also) to the file.</summary>
        public static void AddFile(string fileName)
        {
            lock (s_Lock)
            {
                // Empty names and duplicates are skipped, so a file added twice receives each
                // message once.
                if (!string.IsNullOrEmpty(fileName) && !s_Files.Contains(fileName)) s_Files.Add(fileName);
            }
        }

        public static class Log
        {
            public static void Message(string text)
            {
                lock (s_Lock)
                {
                    // The temporary-folder file is used only while the list is empty; adding any
                    // file stops it.
                    IEnumerable<string> files = s_Files.Count > 0 ? s_Files : new List<string> { Path.Combine(Path.GetTempPath(), "Evdania.log") };
                    foreach (string file in files)
                    {
                        // IO and access errors are swallowed per file, so one unwritable file
                        // neither stops the others nor reaches the caller.
                        try
                        {
                            File.AppendAllText(file, string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}{2}", DateTime.Now, text, Environment.NewLine));
                        }
                        catch (IOException)
                        {
                        }
                        catch (UnauthorizedAccessException)
                        {
                        }
                    }
                }
            }

            public static void Message(Exception exception)
            {
                // A null exception logs just the time stamp.
                Message(exception == null ? string.Empty : exception.ToString());
            }
        }
    }
}
