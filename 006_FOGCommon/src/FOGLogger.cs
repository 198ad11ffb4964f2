using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;

namespace FOG.Common
{
  /// <summary>
  ///   Solution Log
  /// </summary>
  public static class FOGLogger
  {
    private const string ROW_TIME_FORMAT = "yyyy/MM/dd HH-mm-ss-fff";
    /// <summary>
    /// One file name per process start, to the second, in the user's Personal folder.
    /// </summary>
    private const string FILE_NAME_FORMAT = "fog_{0:yyyyMMdd_HHmmss}.log";

    /// <summary>
    ///   File path to the place where the trace called
    /// </summary>
    private static readonly string m_path;

    /// <summary>
    ///   Tracks if logger is active (avoids multiple close/open)
    /// </summary>
    private static readonly HashSet<ActiveLoggerFlags> m_loggersRegistry;

    /// <summary>
    ///   Static constructor
    /// </summary>
    static FOGLogger()
    {
      m_loggersRegistry = new HashSet<ActiveLoggerFlags>();

      // The path is fixed once, when the type is first used.
      m_path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
              string.Format(FILE_NAME_FORMAT, DateTime.Now));
    }

    /// <summary>
    ///   Logs a format string TRACE message.
    /// </summary>
    /// <param name="formatMessage">The format message.</param>
    /// <param name="arguments">The format message arguments.</param>
    [Conditional("DEBUG")]
    public static void Log(string formatMessage, params object[] arguments)
    {
    }

    /// <summary>
    ///   Logs a TRACE message.
    /// </summary>
    /// <param name="message">The message.</param>
    [Conditional("DEBUG")]
    public static void Log(string message)
    {
      // Forwards to the flag overload with Default. Being Conditional("DEBUG"), calls and their
      // argument evaluation vanish from builds without DEBUG.
      Log(message, ActiveLoggerFlags.Default);
    }

    /// <summary>
    ///   Log message with different logger.
    /// </summary>
    /// <param name="loggerFlag">Trace type (diag or streamed)</param>
    /// <param name="message">Message string</param>
    public static void Log(string message, ActiveLoggerFlags loggerFlag)
    {
    }
  }
}
