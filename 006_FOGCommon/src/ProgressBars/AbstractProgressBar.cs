/*
 * Base for progress bars that keep a double position against a maximum, while subclasses store and
 * display that position through the abstract Current property and Message. Step, SetPosition,
 * CoverRest and the task-sharing setup change the position under one lock. Task sharing resets the
 * bar to 0..100, then CreateShareCoverer hands out child bars that each advance this bar by their
 * share. PrepareSimpleTaskSharing or PrepareWeightedTaskSharing must run first. Disposing fills
 * the bar to its maximum and hides it; the cancellation checks do nothing here and are overridden
 * by subclasses.
 */
using System;
using FOG.Interfaces;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Carto;

namespace FOG.Common.ProgressBars
{
    /// <summary>
    /// The abstract progress bar.
    /// </summary>
    public abstract class AbstractProgressBar : IFogProgressBar
    {
        #region Fields

        /// <summary>
        /// Guards writes to Current made by Step, SetPosition, CoverRest and the task-sharing
        /// setup; Position reads Current without taking it.
        /// </summary>
        private readonly object m_positionLock = new object();

        /// <summary>
        /// The min value.
        /// </summary>
        protected const int MIN_VALUE = 0;

        /// <summary>
        /// The max value.
        /// </summary>
        protected const int STANDARD_MAX_VALUE = 100;

        /// <summary>
        /// The current position.
        /// </summary>
        protected double m_current;

        // task sharing mode
        private ProgressBarTaskSharing m_taskSharing;

        #endregion

        #region Constructors

        /// <inheritdoc />
        protected AbstractProgressBar()
        {
            // Maximum stays 0 until Initialize or Update is called; while it is 0,
            // BackgroundWorkerProgressBar reports 0 percent and DelegatableProgressBar forwards
            // zero steps.
            Maximum = 0;
            m_current = 0;
        }

        /// <inheritdoc />
        ~AbstractProgressBar()
        {
            // protect itself if something fitted up bad
            Dispose(false);
        }

        #endregion

        #region IFogProgressBar Members

        /// <inheritdoc />
        public abstract string Message { get; set; }

        /// <inheritdoc />
        [System.Xml.Serialization.XmlIgnore]
        public double Maximum { get; protected set; }

        /// <inheritdoc />
        public virtual void Initialize(string message, double max)
        {
            // Current is written after Maximum and Message, so a subclass that pushes the position
            // to a display already sees the new range.
            Maximum = max;
            Message = message;
            Current = 0;
        }

        /// <inheritdoc />
        public virtual void Update(string message, double max)
        {
            // Here Update is the same reset as Initialize, position back to 0; subclasses override
            // the two separately.
            Maximum = max;
            Message = message;
            Current = 0;
        }

        /// <inheritdoc />
        public double Position
        {
            get { return Current; }
        }

        /// <inheritdoc />
        public void Step(double delta)
        {
            // Cancellation is checked before the position moves, so a subclass that throws on
            // cancel leaves the position unchanged.
            ValidateCanceledOnce();
            lock (m_positionLock)
            {
                Current += delta;
            }
        }

        /// <inheritdoc />
        public void Step()
        {
            // The check here runs again inside Step(1), so one unit step checks cancellation
            // twice.
            ValidateCanceledOnce();
            Step(1);
        }

        /// <inheritdoc />
        public void SetPosition(double value)
        {
            // Unlike Step, SetPosition does not check for cancellation.
            lock (m_positionLock)
            {
                Current = value;
            }
        }

        #endregion

        #region IUserCancelValidator Members

        /// <inheritdoc />
        public virtual void ValidateCanceledOnce()
        {
        }

        /// <inheritdoc />
        public virtual void ValidateCanceledAlways()
        {
        }

        /// <inheritdoc />
        public void ValidateCanceled()
        {
            ValidateCanceledOnce();
        }

        #endregion

        #region IFogProgressBar Members

        /// <inheritdoc />
        public void PrepareSimpleTaskSharing(int tasksCount)
        {
            lock (m_positionLock)
            {
                // Initializing inside the lock resets the range to 0..100 and the position to 0
                // before the sharing object reads Maximum; with 4 equal tasks each child covers
                // 25.
                Initialize(string.Empty, STANDARD_MAX_VALUE);
                m_taskSharing = new ProgressBarEqualTaskSharing(Maximum, tasksCount);
            }
        }

        /// <inheritdoc />
        public void PrepareWeightedTaskSharing(params int[] weights)
        {
            lock (m_positionLock)
            {
                Initialize(string.Empty, STANDARD_MAX_VALUE);
                m_taskSharing = new ProgressBarWeightedTaskSharing(Maximum, weights);
            }
        }

        /// <inheritdoc />
        public IFogProgressBar CreateShareCoverer()
        {
            // m_taskSharing is null until a Prepare method has run, so calling this earlier throws
            // NullReferenceException.
            return m_taskSharing.CreateNextShareCoverer(this);
        }

        /// <inheritdoc />
        public void CoverRest()
        {
            lock (m_positionLock)
            {
                // When already full, nothing is written, so no display update happens and, for
                // child bars, no zero step is sent to the parent.
                if (Current == Maximum)
                {
                    return;
                }
                Current = Maximum;
            }
        }

        #endregion

        #region Implements

        /// <inheritdoc />
        public virtual void Hide()
        {
            // <do nothing
        }

        /// <inheritdoc />
        public void Dispose()
        {
            Dispose(true);
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Disposes the specified disposing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Only the explicit Dispose path fills and hides the bar; the finalizer path does
            // nothing here.
            if (disposing)
            {
                CoverRest();
                Hide();
                GC.SuppressFinalize(this);
            }
        }

        #endregion

        #region Protected properties

        /// <summary>
        /// Gets or sets the position.
        /// </summary>
        protected abstract double Current { get; set; }

        #endregion
        #region ITrackCancelProvider Members

        /// <inheritdoc />
        public virtual ITrackCancel CreateCancelTracker()
        {
            // Each call builds a new adapter around this bar, so GetCancelTracker returns a fresh
            // ITrackCancel every time.
            var factory = new ArcMapCancelTrackerFactory();
            return factory.Create(this);
        }

        /// <inheritdoc />
        public ITrackCancel GetCancelTracker()
        {
            return CreateCancelTracker();
        }

        #endregion
    }
}
