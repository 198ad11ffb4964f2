/*
 * Debounces calls. DoOnTime arms or re-arms a one-shot System.Threading.Timer, and the callback
 * given to Initialize runs once when no later DoOnTime call has pushed the due time back. Stop or
 * Dispose cancels a pending run.
 */
using System;
using System.Threading;

namespace FOG.Common.Utilities
{
  /// <summary>
  /// Helper that helps to execute the given code only once even if it
  /// is invoked multiple times in a short time frame.
  /// </summary>
  public class SmartDelayedExecutionTimer : IDisposable
  {
    private Timer m_timer;

    private TimerCallback m_callback;

    ~SmartDelayedExecutionTimer()
    {
      // Do not re-create Dispose clean-up code here.
      // Simply call Dispose(false).
      Dispose(false);
    }

    /// <summary>
    /// Returns whether the smart timing mechanism is active or not.
    /// </summary>
    public bool IsTimingActivated
    {
      get
      {
        return m_timer != null;
      }
    }

    private bool IsAcceptingEvents { get; set; }

    /// <summary>
    /// Initializes this instance with the delegate that will be invoked
    /// after the the timeout has expired.
    /// </summary>
    public void Initialize(TimerCallback callback)
    {
      if (callback == null)
      {
        throw new ArgumentNullException("callback");
      }

      m_callback = callback;
    }

    /// <summary>
    /// Invokes the given delegate after a certain amount of time has
    /// elapsed. If other calls are made before the actual delegate
    /// invocation, the previous calls will be ignored.
    /// </summary>
    public void DoOnTime(int dueTimeInMilliseconds)
    {
      IsAcceptingEvents = true;
      if (m_timer == null)
      {
        // Example: DoOnTime(500) at 0 ms and again at 300 ms moves the single due time to about
        // 800 ms, so the callback runs once; Timeout.Infinite as the period makes the timer fire
        // only once.
        m_timer = new Timer(OnNonStopTimerElapsed, null, dueTimeInMilliseconds, Timeout.Infinite);
      }
      else
      {
        m_timer.Change(dueTimeInMilliseconds, Timeout.Infinite);
      }
    }

    private void OnNonStopTimerElapsed(object state)
    {
      TimerCallback callback = m_callback;
      if (callback == null)
        return;

      // Runs on a thread-pool thread; locking on the callback delegate keeps two elapsed runs from
      // invoking it at the same time.
      lock (callback)
      {
        try
        {
          // A timer that was stopped, or whose run has already happened, returns here without
          // calling the callback.
          if (!IsTimingActivated || !IsAcceptingEvents)
            return;

          IsAcceptingEvents = false;
          m_timer.Change(Timeout.Infinite, Timeout.Infinite);
          // Exceptions thrown by the callback are swallowed by the catch below and never reach the
          // caller.
          m_callback(state);
        }
        catch (Exception)
        {
        }
      }
    }

    /// <summary>
    /// Stops the smart timing mechanism.
    /// </summary>
    public void Stop()
    {
      try
      {
        IsAcceptingEvents = false;
        if (m_timer != null)
        {
          // After Stop, m_timer is null, so the next DoOnTime builds a new timer.
          m_timer.Change(Timeout.Infinite, Timeout.Infinite);
          m_timer.Dispose();
          m_timer = null;
        }
      }
      catch (Exception)
      { }
    }

    public void Dispose()
    {
      Dispose(true);
    }

    private void Dispose(bool disposing)
    {
      if (disposing)
      {
        Stop();
        GC.SuppressFinalize(this);
      }
      m_timer = null;
      m_callback = null;
    }
  }
}
