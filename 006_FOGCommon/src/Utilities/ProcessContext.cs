/*
 * Wraps a started Process with an optional timeout that first asks the process to close and then
 * kills it. The Exited event and the timer callback run on other threads and share the IsExited
 * and IsTimeouted flags under a lock on the Process object. WaitForExit blocks until the process
 * exits, disposes the process and the timer, and throws TimeoutException when the timeout path
 * ran.
 */
using System;
using System.Diagnostics;
using System.Threading;

namespace FOG.Common.Utilities
{
    public class ProcessContext
    {
        private readonly SmartDelayedExecutionTimer m_timeoutTimer;

        /// <summary>
        /// A zero timeout means no timer is created, so the process may run without limit.
        /// </summary>
        public ProcessContext(Process process) : this(process, TimeSpan.Zero) {}

        public ProcessContext(Process process, TimeSpan timeout)
        {
            if (process == null)
                throw new ArgumentNullException("process");
            InnerProcess = process;            
            if (timeout != TimeSpan.Zero)
            {
                m_timeoutTimer = new SmartDelayedExecutionTimer();
                m_timeoutTimer.Initialize(KillProcessOnTimeout);
                m_timeoutTimer.DoOnTime((int) (timeout.TotalMilliseconds));
            }
            // Without EnableRaisingEvents the Exited event is not raised and IsExited would stay
            // false.
            InnerProcess.EnableRaisingEvents = true;
            InnerProcess.Exited += SetExited;
        }

        public Process InnerProcess { get; private set; }

        private bool IsExited { get; set; }
        private bool IsTimeouted { get; set; }

        private void SetExited(object sender, EventArgs args)
        {
            lock (InnerProcess)
            {
                IsExited = true;
            }
        }

        private void KillProcessOnTimeout(object state)
        {
            try
            {
                lock (InnerProcess)
                {
                    // Checking both flags under the lock skips the kill when the process ended
                    // just before the timer fired.
                    if (IsExited || InnerProcess.HasExited) return;
                    IsTimeouted = true;                    
                    try
                    {
                        // The main window gets 500 ms to close. The finally block kills the
                        // process if it is still running, even when CloseMainWindow throws.
                        InnerProcess.CloseMainWindow();
                        Thread.Sleep(500);
                    }
                    finally
                    {
                        if (!IsExited && !InnerProcess.HasExited)
                        {
                            InnerProcess.Kill();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
            }            
        }

        public void WaitForExit()
        {
            InnerProcess.WaitForExit();
            // Disposal comes before the timeout check, so resources are released even when
            // TimeoutException is thrown. InnerProcess is disposed after this returns or throws.
            DisposeInnerResources();
            if (IsTimeouted)
            {
                throw new TimeoutException();
            }
        }

        private void DisposeInnerResources()
        {
            try
            {
                if (InnerProcess != null)
                {
                    InnerProcess.Exited -= SetExited;
                    InnerProcess.Close();
                    InnerProcess.Dispose();
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
            }
            if (m_timeoutTimer != null)
            {
                m_timeoutTimer.Dispose();
            }
        }
    }
}
