/*
 * Runs a callback at a fixed interval on a System.Threading.Timer and lets it be paused, resumed
 * and stopped. Start must come first, because Pause, Resume and Stop use the timer it creates. The
 * IsActive flag is checked on every tick, so ticks that are already queued when Pause or Stop runs
 * do nothing.
 */
using System;
using System.Threading;

namespace FOG.Project.Results {
  internal class FogSingleStepTimer {
    private Timer m_timer;
    private readonly object m_activityLock = new object();
    private TimeSpan m_refreshInterval;
    private TimerCallback m_callback;
    public void Start(TimeSpan refreshInterval, TimerCallback callback) {
      m_refreshInterval = refreshInterval;
      m_callback = callback;

      ActivateTimer();
      // Due time and period both equal the interval, so the first tick comes one interval after
      // Start; fractions of a millisecond are truncated by the int cast.
      m_timer = new Timer(OnAnimationTimerElapsed, null, (int)m_refreshInterval.TotalMilliseconds,
                                                         (int)m_refreshInterval.TotalMilliseconds);
    }
    public void Pause() {
      DeactivateTimer();
      m_timer.Change(Timeout.Infinite, (int)m_refreshInterval.TotalMilliseconds);
    }
    public void Resume() {
      ActivateTimer();
      m_timer.Change((int)m_refreshInterval.TotalMilliseconds, (int)m_refreshInterval.TotalMilliseconds);
    }
    public void Stop() {
      DeactivateTimer();
      m_timer.Change(Timeout.Infinite, (int)m_refreshInterval.TotalMilliseconds);
      m_timer.Dispose();
      m_timer = null;
      m_callback = null;
    }
    private void OnAnimationTimerElapsed(object state) {
      // Copying to a local keeps a concurrent Stop from nulling the callback between the check and
      // the call.
      TimerCallback callback = m_callback;
      if (callback != null && IsInitialized && IsActive) {
        callback(state);
      }
    }
    public bool IsInitialized {
      get {
        return (m_timer != null);
      }
    }
    public bool IsActive {
      get;
      private set;
    }
    private void ActivateTimer() {
      lock (m_activityLock) {
        IsActive = true;
      }
    }
    private void DeactivateTimer() {
      lock (m_activityLock) {
        IsActive = false;
      }
    }
  }
}
