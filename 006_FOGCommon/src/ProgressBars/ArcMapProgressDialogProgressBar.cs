/*
 * Shows progress in an ArcMap progress dialog that ProgressDialogFactory creates for a parent
 * window handle, paired with a CancelTracker. Initialize builds the dialog and tracker on first
 * use and sets the range. Message and Current go through the dialog and throw
 * InvalidOperationException until it exists. Cancellation checks poll the tracker, latch a cancel,
 * throw OperationAbortedException and refresh the dialog's position. Hide and Dispose release the
 * COM objects and clear the fields, so a later Initialize builds a new dialog.
 */
using System;
using System.Threading;
using FOG.Interfaces;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.esriSystem;

namespace FOG.Common.ProgressBars
{
    /// <summary>
    /// The arc map progress dialog progress bar.
    /// </summary>
    public class ArcMapProgressDialogProgressBar : AbstractProgressBar
    {
        #region Fields

        /// <summary>
        /// Passed to the dialog factory and polled through Continue by the cancellation checks.
        /// </summary>
        private ITrackCancel m_trackCancel;

        private IStepProgressor m_stepProgressDialog;

        /// <summary>
        /// A value of 0 makes Initialize return at once, so no dialog is ever made.
        /// </summary>
        private readonly int m_parentWindowHandle;

        /// <summary>
        /// Once set, ValidateCanceledOnce returns quietly while ValidateCanceledAlways keeps
        /// throwing. It is cleared only when Initialize creates a new dialog.
        /// </summary>
        private bool m_wasCanceled;
        #endregion

        #region Constructors

        /// <inheritdoc />
        public ArcMapProgressDialogProgressBar(int parentWindowHandle)
        {
            m_parentWindowHandle = parentWindowHandle;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the dialog title.
        /// </summary>
        public string DialogTitle { get; set; }

        /// <inheritdoc />
        public override string Message
        {
            get
            {
                // No local copy of the message is kept, so both get and set throw before
                // Initialize.
                ValidateStatusBar();
                return m_stepProgressDialog.Message;
            }
            set
            {
                ValidateStatusBar();
                m_stepProgressDialog.Message = value;
            }
        }

        #endregion

        #region Protected properties

        /// <inheritdoc />
        protected override double Current
        {
            get { return m_current; }
            set
            {
                // The dialog check comes first, so m_current stays unchanged when this throws.
                ValidateStatusBar();
                if (Double.IsNaN(value))
                {
                    throw new InvalidOperationException("Invalid value");
                }
                m_current = value;
                SynchronizeDialogPositionWithCurrent();
            }
        }
        #endregion

        #region Private members

        private void SynchronizeDialogPositionWithCurrent()
        {
            // The position is rounded to the nearest integer, so 42.6 shows as 43. Step is then
            // called with a step value of 0, which does not move the position just set.
            m_stepProgressDialog.Position = (int)Math.Round(m_current);
            m_stepProgressDialog.StepValue = 0;
            m_stepProgressDialog.Step();
        }

        private void ValidateStatusBar()
        {
            if (m_stepProgressDialog == null)
            {
                throw new InvalidOperationException("Not initialized progress dialog");
            }
        }

        #endregion

        #region Overrides of AbstractProgressBar

        /// <inheritdoc />
        public override void Hide()
        {
            // Does nothing once the dialog is gone, so the second call made through Dispose
            // returns at once.
            if (m_stepProgressDialog == null)
            {
                return;
            }
            // some time
            Thread.Sleep(500);

            // The tracker is released and cleared along with the dialog, so a later Initialize
            // finds both null and builds a fresh pair.
            CommonUtils.ReleaseComObject(m_trackCancel);
            m_trackCancel = null;

            IProgressDialog2 tmp = (IProgressDialog2)m_stepProgressDialog;
            // The field is cleared before HideDialog, so Message and Current throw from here on
            // even if HideDialog fails.
            m_stepProgressDialog = null;

            tmp.HideDialog();
            CommonUtils.ReleaseComObject(tmp);
        }

        /// <inheritdoc />
        public override void Initialize(string message, double max)
        {
            // Without a parent window, base.Initialize is skipped too: Maximum, Message and
            // position stay unchanged, and later Message or Current calls throw.
            if (m_parentWindowHandle == 0)
            {
                return;
            }
            // An existing dialog is reused, so initializing again only resets its range and
            // position; m_wasCanceled stays set until the bar is hidden and initialized again.
            if (m_trackCancel == null && m_stepProgressDialog == null)
            {
                m_trackCancel = new CancelTracker();
                m_wasCanceled = false;

                // creates a new progress dialog
                IProgressDialogFactory progressDialogFactory = new ProgressDialogFactory();
                m_stepProgressDialog = progressDialogFactory.Create(m_trackCancel, m_parentWindowHandle);

                IProgressDialog2 progressDialog2 = (IProgressDialog2)m_stepProgressDialog;
                progressDialog2.Title = DialogTitle ?? string.Empty;
                progressDialog2.Animation = esriProgressAnimationTypes.esriProgressSpiral;
            }
            // The dialog's range is set before base.Initialize writes Message and Current, and
            // both of those need the dialog.
            SetDialogMaxValue(max);
            base.Initialize(message, max);
        }

        private void SetDialogMaxValue(double max)
        {
            // sets minimum and maximum values for progress bar - required
            m_stepProgressDialog.MinRange = MIN_VALUE;
            // A fractional maximum is rounded up, so 12.2 gives 13, and a position rounded to the
            // nearest integer stays within the range.
            m_stepProgressDialog.MaxRange = (int)Math.Ceiling(max);
            // Puts the step back to 1 after SynchronizeDialogPositionWithCurrent set it to 0.
            m_stepProgressDialog.StepValue = 1;
        }
        
        /// <inheritdoc />
        public override void Update(string message, double max)
        {
            // set progress dialog properties
            // sets minimum and maximum values for progress bar - required
            SetDialogMaxValue(max);
            // Unlike Initialize, Update does not create the dialog, so SetDialogMaxValue above
            // needs an earlier Initialize.
            base.Update(message, max);
        }

        #endregion

        #region IUserCancelValidator Members

        /// <inheritdoc />
        public override void ValidateCanceledOnce()
        {
            // Returns quietly before Initialize, when there is no tracker, and after a cancel has
            // already been thrown, so only the first detection throws.
            if (m_trackCancel == null || m_wasCanceled)
            {
                return;
            }
            if (!m_trackCancel.Continue())
            {
                // The tracker is told to cancel as well, so its own state matches the latch.
                m_trackCancel.Cancel();
                m_wasCanceled = true;
                throw new OperationAbortedException();
            }
            // A check that passes also pushes the current position to the dialog.
            SynchronizeDialogPositionWithCurrent();
        }

        /// <inheritdoc />
        public override void ValidateCanceledAlways()
        {
            // Unlike ValidateCanceledOnce, this throws on every call after a cancel, and also when
            // there is no tracker (no Initialize yet, or parent handle 0).
            if (m_trackCancel == null || m_wasCanceled)
            {
                throw new OperationAbortedException();
            }
            if (!m_trackCancel.Continue())
            {
                m_trackCancel.Cancel();
                m_wasCanceled = true;
                throw new OperationAbortedException();
            }
            SynchronizeDialogPositionWithCurrent();
        }
        #endregion

        #region Overrides of AbstractProgressBar

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            // base.Dispose(true) runs CoverRest and Hide, which already release and clear both
            // fields. The releases below act only when Hide did not run, for example on the
            // finalizer path.
            base.Dispose(disposing);

            if (m_stepProgressDialog != null)
            {
                CommonUtils.ReleaseComObject(m_stepProgressDialog);
            }

            if (m_trackCancel != null)
            {
                CommonUtils.ReleaseComObject(m_trackCancel);
            }

            m_stepProgressDialog = null;
            m_trackCancel = null;
        }

        #endregion

    }
}
