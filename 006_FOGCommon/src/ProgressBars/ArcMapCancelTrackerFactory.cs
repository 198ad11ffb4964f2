/*
 * Adapts an IFogProgressBar to ArcObjects interfaces. Create wraps the bar in
 * CancelTrackerAdapter, an ITrackCancel whose Continue asks the bar whether the work was canceled,
 * and whose progressor members pass position, range and message to the bar.
 * EsriStepProgressorAdapter passes the same members on for IStepProgressor and the ArcMap progress
 * dialog. Timers, mouse and key tracking and show/hide are accepted but do nothing. Ranges start
 * at 0, and the bar's Maximum is truncated to int.
 */
#region Usings

using System;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.SystemUI;
using ESRI.ArcGIS.esriSystem;
using FOG.Interfaces;

#endregion

namespace FOG.Common.ProgressBars
{
    /// <summary>
    ///   <para>fabric couldn't convert <see cref="IFogProgressBar"/> instance to something like ArcMap's progress bar or track cancel instance</para>
    ///   <para>because <see cref="IFogProgressBar"/> doesn't declare any support except just simple view to file name</para>
    ///   <para>so the most part of ArcMap's stuff should be implemented by custom wrapper</para>
    /// </summary>
    class ArcMapCancelTrackerFactory
    {
        /// <summary>
        /// Passes step, position, range and message to the wrapped bar; the title, description,
        /// animation and cancel flag are only stored here.
        /// </summary>
        private class EsriStepProgressorAdapter : IStepProgressor, IProgressDialog2, ESRI.ArcGIS.ArcMapUI.ProgressDialog
        {
            #region Fields

            private readonly IFogProgressBar m_progressBar;

            #endregion

            #region Constructors

            public EsriStepProgressorAdapter(IFogProgressBar progressBar)
            {
                m_progressBar = progressBar;
            }

            #endregion

            public void Hide()
            {
            }

            public string Message
            {
                get { return m_progressBar.Message; }
                set { m_progressBar.Message = value; }
            }

            public void Show()
            {
            }

            public void Step()
            {
                m_progressBar.Step();
            }

            public int MaxRange
            {
                // Maximum is truncated, so 99.7 reads as 99. The setter calls Update with a null
                // message, which for bars derived from AbstractProgressBar also resets the
                // position to 0.
                get { return (int) m_progressBar.Maximum; }
                set { m_progressBar.Update(null, value); }
            }

            public int MinRange
            {
                // The minimum is fixed at 0 and assignments are ignored, matching the bars' own
                // ranges, which start at 0.
                get { return 0; }
                set { }
            }

            public int OffsetPosition(int offsetValue)
            {
                // The offset goes through Step, so the bar's cancellation check runs; the new
                // position is returned truncated to int.
                m_progressBar.Step(offsetValue);
                return (int) m_progressBar.Position;
            }

            public int Position
            {
                get { return (int) m_progressBar.Position; }
                set { m_progressBar.SetPosition(value); }
            }

            public int StepValue
            {
                // Reported as 1 and never changed, matching Step advancing the bar by one.
                get { return 1; }
                set { }
            }

            public void ShowDialog()
            {
                Show();
            }

            public void HideDialog()
            {
                Hide();
            }

            public bool CancelEnabled { get; set; }
            public string Description { get; set; }
            public string Title { get; set; }
            public esriProgressAnimationTypes Animation { get; set; }
        }

        /// <summary>
        /// The ITrackCancel returned by Create; besides answering Continue it also behaves as a
        /// progressor that passes values to the same bar.
        /// </summary>
        private class CancelTrackerAdapter : TrackCancel
        {
            #region Fields

            private readonly IFogProgressBar m_progressBar;
            /// <summary>
            /// Latches a detected cancellation so later Continue calls return false without asking
            /// the bar again; only Reset clears it.
            /// </summary>
            private bool m_wasCancelled;

            #endregion

            #region Constructors

            public CancelTrackerAdapter(IFogProgressBar progressBar)
            {
                if (progressBar == null)
                {
                    throw new ArgumentNullException("progressBar");
                }
                m_progressBar = progressBar;
            }

            #endregion

            /// <summary>
            /// Cancel neither sets m_wasCancelled nor tells the bar, so Continue keeps asking the
            /// bar afterwards.
            /// </summary>
            public void Cancel()
            {
            }

            public void Reset()
            {
                m_wasCancelled = false;
            }

            public bool Continue()
            {
                if (m_wasCancelled)
                {
                    return false;
                }
                // The bar reports cancellation by throwing OperationAbortedException from
                // ValidateCanceledOnce, and this turns that into false.
                // ArcMapProgressDialogProgressBar throws only on the first detection and returns
                // quietly afterwards, so the latch is what keeps later answers false.
                try
                {
                    m_progressBar.ValidateCanceledOnce();
                    return true;
                }
                catch (OperationAbortedException)
                {
                    m_wasCancelled = true;
                    return false;
                }
            }

            public void StartTimer(int hWnd, int milliseconds)
            {
            }

            public void StopTimer()
            {
            }

            public int CheckTime { get; set; }
            public IProgressor Progressor { get; set; }
            public bool ProcessMessages { get; set; }

            public void TrackMouseMove(bool bYesNo)
            {
            }

            public void TrackNavigationKeys(bool bYesNo)
            {
            }

            public bool TimerFired
            {
                // StartTimer does nothing, so a timer never fires.
                get { return false; }
            }

            public bool CancelOnClick { get; set; }
            public bool CancelOnKeyPress { get; set; }
            public int Timeout { get; set; }

            public void Show()
            {
            }

            public void Step()
            {
                // This goes through the bar's Step, which runs its cancellation check and can
                // throw OperationAbortedException rather than make Continue return false.
                m_progressBar.Step();
            }

            public void Hide()
            {
            }

            public string Message
            {
                get { return m_progressBar.Message; }
                set { m_progressBar.Message = value; }
            }

            public int MinRange
            {
                get { return 0; }
                set { }
            }

            public int MaxRange
            {
                get { return (int) m_progressBar.Maximum; }
                // The setter calls Initialize with a null message, which resets the position to 0
                // for bars derived from AbstractProgressBar; for ArcMapProgressDialogProgressBar
                // it also creates the dialog if none exists.
                set { m_progressBar.Initialize(null, value); }
            }

            /// <summary>
            /// Only stored; Step always advances the bar by one whatever this holds.
            /// </summary>
            public int StepValue { get; set; }

            public int Position
            {
                get { return (int) m_progressBar.Position; }
                set { m_progressBar.SetPosition(value); }
            }

            public int OffsetPosition(int offsetValue)
            {
                // Unlike OffsetPosition in the other adapter, this goes through SetPosition, so
                // the bar's cancellation check is skipped.
                m_progressBar.SetPosition(m_progressBar.Position + offsetValue);
                return (int) m_progressBar.Position;
            }
        }

        #region Public methods

        /// <summary>
        /// converts <see cref="IFogProgressBar"/> to <see cref="ESRI.ArcGIS.esriSystem.ITrackCancel"/>
        /// </summary>
        /// <param name="progressBar">instance for conversion</param>
        /// <returns><see cref="ESRI.ArcGIS.esriSystem.ITrackCancel"/> instance</returns>
        /// <exception cref="ArgumentNullException"><paramref name="progressBar"/> is <c>null</c></exception>
        public ITrackCancel Create(IFogProgressBar progressBar)
        {
            return new CancelTrackerAdapter(progressBar);
        }

        #endregion
    }
}
