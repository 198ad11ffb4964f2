/*
 * Runs an external program and turns the line protocol on its standard output into events. Start
 * checks the executable and launches it with both output streams redirected. Standard error is
 * read asynchronously into a rolling buffer of its last lines. A background thread runs
 * ReadOutput, passing each trimmed line to HandleLine until end of stream. It then waits for exit
 * and raises Finished if no FINISHED line came, followed by Exited. All events are raised on that
 * reader thread, not on the thread that called Start.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using CalveNia.HE7Flooding2D.Properties;

namespace CalveNia.HE7Flooding2D
{
    /// <summary>
    /// Starts one of the 2D programs with "-pipe" and turns the lines it writes to its standard
    /// output into events:
    /// <code>
    /// PROGRESS &lt;0..100&gt;
    /// MESSAGE &lt;text&gt;                       (information only)
    /// ERROR &lt;text&gt;
    /// GIS &lt;text&gt; ... POINT &lt;x&gt; &lt;y&gt; ... LINE &lt;x1&gt; &lt;y1&gt; &lt;x2&gt; &lt;y2&gt; ... ENDGIS
    /// FINISHED SUCCESS|FAILED [&lt;text&gt;]
    /// </code>
    /// Numbers use the invariant culture; other lines are ignored. A program that ends without a
    /// FINISHED line has failed. Exited is raised last.
    /// </summary>
    public abstract class ProcessStarter : IProcessStarter
    {
        /// <summary>Number of standard error lines kept for the failure message.</summary>
        private const int KEPT_ERROR_LINES = 10;

        /// <summary>
        /// Set in Start and disposed at the end of ReadOutput.
        /// </summary>
        private Process m_process;
        /// <summary>
        /// Makes Finished fire at most once: set by the first FINISHED line, or by ReadOutput when
        /// the output ends without one.
        /// </summary>
        private bool m_finished;
        /// <summary>
        /// The GIS block being assembled between a GIS line and its ENDGIS; null outside a block.
        /// </summary>
        private GisEventArgs m_gisMessage;
        /// <summary>
        /// Written by the standard error callback and read by the reader thread, so every access
        /// takes a lock on it.
        /// </summary>
        private readonly Queue<string> m_errorLines = new Queue<string>();

        /// <summary>Full path of the program; empty when it is not installed.</summary>
        protected abstract string ExeName { get; }

        /// <summary>Command line, ending in "-pipe".</summary>
        protected abstract string Arguments { get; }

        public abstract string Name { get; }

        public int Id { get; private set; }

        public event Action<ProgressEventArgs> ProgressChanged;
        public event Action<MessageEventArgs> Exited;
        public event Action<MessageEventArgs> ErrorOccured;
        public event Action<MessageEventArgs> Finished;
        public event Action<GisEventArgs> GisData;

        /// <summary>
        /// Starts the program in the 2D workspace and reads its output on a worker thread.
        /// Throws when the program can't be started.
        /// </summary>
        public void Start()
        {
            string exeName = ExeName;
            // An empty ExeName means the program is not installed; both cases end in a
            // FileNotFoundException naming the path.
            if (string.IsNullOrEmpty(exeName) || !File.Exists(exeName))
            {
                throw new FileNotFoundException(Resources.PROCESS_ERROR + ": " + exeName, exeName);
            }

            // Redirecting the output streams requires UseShellExecute to be false.
            var startInfo = new ProcessStartInfo(exeName, Arguments)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                WindowStyle = ProcessWindowStyle.Hidden,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8,
                WorkingDirectory = Fog2DStructureContext.Instance.Workspace2D
            };
            m_process = new Process { StartInfo = startInfo };
            // The handler is attached before BeginErrorReadLine, so no error line arrives without
            // a handler.
            m_process.ErrorDataReceived += OnErrorDataReceived;
            m_process.Start();
            // Id is read right after start so that every event raised by the reader carries it.
            Id = m_process.Id;
            m_process.BeginErrorReadLine();

            // A background thread does not keep the application alive if the program never ends.
            var reader = new Thread(ReadOutput) { IsBackground = true, Name = Name };
            reader.Start();
        }

        public void Kill()
        {
            // Kill acts only on a started, running program. Its output then ends, and ReadOutput
            // reports Finished as failed if no FINISHED line came.
            if (m_process != null && !m_process.HasExited)
            {
                m_process.Kill();
            }
        }

        private void OnErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            // A null Data marks the end of the error stream; empty lines are skipped as well.
            if (string.IsNullOrEmpty(e.Data))
            {
                return;
            }
            lock (m_errorLines)
            {
                m_errorLines.Enqueue(e.Data);
                // Only the last KEPT_ERROR_LINES lines are kept: the eleventh line pushes out the
                // first.
                if (m_errorLines.Count > KEPT_ERROR_LINES)
                {
                    m_errorLines.Dequeue();
                }
            }
        }

        private void ReadOutput()
        {
            string line;
            // ReadLine returns null once the program closes its standard output, normally when it
            // exits.
            while ((line = m_process.StandardOutput.ReadLine()) != null)
            {
                HandleLine(line.Trim());
            }
            // WaitForExit without a timeout also waits for the asynchronous error reading to
            // finish, so the kept error lines are complete before they are joined.
            m_process.WaitForExit();
            int exitCode = m_process.ExitCode;

            // For example, "Name: exit code 1", followed by up to ten standard error lines, each
            // on its own line.
            string ending = Name + ": exit code " + exitCode;
            lock (m_errorLines)
            {
                if (m_errorLines.Count > 0)
                {
                    ending += Environment.NewLine + string.Join(Environment.NewLine, m_errorLines.ToArray());
                }
            }
            if (!m_finished)
            {
                m_finished = true;
                Raise(Finished, new MessageEventArgs(Id, ending, MessageEventArgs.MessageType.FAILED));
            }
            // Exited follows the exit code alone. A program that printed FINISHED SUCCESS but
            // exits with 3 gives Finished as SUCCESS and Exited as FAILED.
            Raise(Exited, new MessageEventArgs(Id, ending,
                exitCode == 0 ? MessageEventArgs.MessageType.SUCCESS : MessageEventArgs.MessageType.FAILED));
            m_process.Dispose();
        }

        private void HandleLine(string line)
        {
            // The keyword runs up to the first blank and matching is case-sensitive. "PROGRESS 42"
            // gives keyword "PROGRESS" and rest "42"; "ENDGIS" gives the whole line as keyword and
            // an empty rest.
            int blank = line.IndexOf(' ');
            string keyword = blank < 0 ? line : line.Substring(0, blank);
            string rest = blank < 0 ? string.Empty : line.Substring(blank + 1).Trim();

            switch (keyword)
            {
                case "PROGRESS":
                    int progress;
                    if (int.TryParse(rest, NumberStyles.Integer, CultureInfo.InvariantCulture, out progress))
                    {
                        // Values are clamped to 0..100, so "PROGRESS 150" reports 100 and
                        // "PROGRESS -5" reports 0; text that is not an integer is ignored.
                        Raise(ProgressChanged, new ProgressEventArgs(Id, Math.Max(0, Math.Min(100, progress))));
                    }
                    break;
                case "ERROR":
                    Raise(ErrorOccured, new MessageEventArgs(Id, rest, MessageEventArgs.MessageType.ERROR));
                    break;
                case "GIS":
                    // A new GIS line discards any block that never got its ENDGIS.
                    m_gisMessage = new GisEventArgs(Id, rest);
                    break;
                case "POINT":
                    double[] point = ParseNumbers(rest, 2);
                    // Points outside a block, or with other than two numbers, are dropped
                    // silently; the same holds for LINE with four.
                    if (m_gisMessage != null && point != null)
                    {
                        m_gisMessage.Points.Add(new GisEventArgs.Point { x = point[0], y = point[1] });
                    }
                    break;
                case "LINE":
                    double[] line2 = ParseNumbers(rest, 4);
                    if (m_gisMessage != null && line2 != null)
                    {
                        m_gisMessage.Lines.Add(new GisEventArgs.Line
                        {
                            start = new GisEventArgs.Point { x = line2[0], y = line2[1] },
                            end = new GisEventArgs.Point { x = line2[2], y = line2[3] }
                        });
                    }
                    break;
                case "ENDGIS":
                    if (m_gisMessage != null)
                    {
                        Raise(GisData, m_gisMessage);
                        // Clearing the block makes POINT and LINE lines after ENDGIS ignored until
                        // the next GIS line.
                        m_gisMessage = null;
                    }
                    break;
                case "FINISHED":
                    // Only the first FINISHED line counts; later ones are ignored.
                    if (m_finished)
                    {
                        break;
                    }
                    m_finished = true;
                    // "FINISHED FAILED no mesh" gives result "FAILED" and text "no mesh";
                    // "FINISHED SUCCESS" gives an empty text. Any result other than exactly
                    // "SUCCESS" is reported as FAILED.
                    int textStart = rest.IndexOf(' ');
                    string result = textStart < 0 ? rest : rest.Substring(0, textStart);
                    string text = textStart < 0 ? string.Empty : rest.Substring(textStart + 1).Trim();
                    Raise(Finished, new MessageEventArgs(Id, text,
                        result == "SUCCESS" ? MessageEventArgs.MessageType.SUCCESS : MessageEventArgs.MessageType.FAILED));
                    break;
            }
        }

        /// <summary>
        /// Reads exactly count numbers separated by blanks; null when the text doesn't hold them.
        /// </summary>
        private static double[] ParseNumbers(string text, int count)
        {
            // Runs of blanks and tabs count as one separator. "1.5  2" gives [1.5, 2], while "1,5
            // 2" gives null, because the invariant Float style allows no thousands separator.
            string[] parts = text.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length != count)
            {
                return null;
            }
            var numbers = new double[count];
            for (int i = 0; i < count; i++)
            {
                if (!double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i]))
                {
                    return null;
                }
            }
            return numbers;
        }

        /// <summary>
        /// The handler is passed in by value, so an unsubscription on another thread between the
        /// null check and the call cannot make it null.
        /// </summary>
        private static void Raise<T>(Action<T> handler, T args)
        {
            if (handler != null)
            {
                handler(args);
            }
        }
    }
}
