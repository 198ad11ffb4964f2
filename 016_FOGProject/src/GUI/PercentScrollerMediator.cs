/*
 * Keeps a track bar and two percentage input controls in step, so that after each sync the from
 * value is 100 minus the to value and the track bar shows the to value. Each of the three handlers
 * reads the control that changed, works out the other two values and writes them back. One shared
 * flag keeps those writes from starting another round of syncing. The owner sets the three control
 * properties and then calls Initialize, which fixes the 0..100 range and subscribes; Dispose
 * removes the subscriptions and drops the references.
 */
#region using

using System;
using System.Windows.Forms;
using FOG.Common;

#endregion

namespace FOG.Project.GUI
{
    public sealed class PercentScrollerMediator : IDisposable
    {
        /// <summary>
        /// Upper end of the percent scale; the track bar range and the 100-minus arithmetic in
        /// every handler depend on it.
        /// </summary>
        private const int MAX_STEP = 100;

        /// <summary>
        /// Set while a handler is writing to the other controls, so that events raised by those
        /// writes return at once instead of writing back again.
        /// </summary>
        private bool m_valuesSettingInProcess;

        ~PercentScrollerMediator()
        {
            Dispose(false);
        }

        public FogNumericControl FromPercentControl { get; set; }
        public FogNumericControl ToPercentControl { get; set; }
        public TrackBar TrackBar { get; set; }

        /// <summary>
        /// Needs all three control properties set beforehand; a null one throws here. Calling it
        /// twice subscribes each handler twice.
        /// </summary>
        public void Initialize()
        {
            if (TrackBar.Maximum != MAX_STEP)
            {
                TrackBar.Maximum = MAX_STEP;
            }

            if (TrackBar.Minimum != 0)
            {
                TrackBar.Minimum = 0;
            }

            TrackBar.ValueChanged += OnTrackBarValueChanged;
            FromPercentControl.Validated += OnFromPercentControlValidated;
            ToPercentControl.Validated += OnToPercentControlValidated;
        }

        /// <summary>
        /// Sets the to value in code and then runs the to handler directly, so the track bar and
        /// the from control follow. For example, 50 gives a track bar at 50 and a from value of 50.
        /// </summary>
        public void SetToValue(double value)
        {
            if (ToPercentControl == null)
            {
                return;
            }

            ToPercentControl.Value = value;
            OnToPercentControlValidated(ToPercentControl, EventArgs.Empty);
        }

        /// <summary>
        /// From changed: the track bar moves to 100 minus the from value and the to control gets
        /// the same value. For example, from 25 gives a track bar at 75 and a to value of 75.
        /// </summary>
        private void OnFromPercentControlValidated(object sender, EventArgs e)
        {
            if (m_valuesSettingInProcess)
            {
                return;
            }

            m_valuesSettingInProcess = true;

            try
            {
                // An empty from control counts as 0, which sends the track bar to 100.
                var currentPercent = FromPercentControl.Value != null ? (double)FromPercentControl.Value : 0d;

                // The (int) cast truncates, so a from value of 30.6 puts the track bar at 69 while
                // the to control gets 69.4.
                if (TrackBar.Value != (int)(MAX_STEP - currentPercent))
                {
                    TrackBar.Value = (int)(MAX_STEP - currentPercent);
                }

                // Equals on boxed doubles; a null Value counts as different, so it is filled in.
                if (!Equals(MAX_STEP - currentPercent, ToPercentControl.Value))
                {
                    ToPercentControl.Value = (MAX_STEP - currentPercent);
                }
            }
            finally
            {
                m_valuesSettingInProcess = false;
            }
        }

        /// <summary>
        /// To changed: the track bar takes the to value truncated to an int, and the from control
        /// gets 100 minus the unrounded to value.
        /// </summary>
        private void OnToPercentControlValidated(object sender, EventArgs e)
        {
            if (m_valuesSettingInProcess)
            {
                return;
            }

            m_valuesSettingInProcess = true;

            try
            {
                var currentPercent = ToPercentControl.Value != null ? (double)ToPercentControl.Value : 0d;

                if (TrackBar.Value != (int)currentPercent)
                {
                    TrackBar.Value = (int)currentPercent;
                }

                if (!Equals(MAX_STEP - currentPercent, FromPercentControl.Value))
                {
                    FromPercentControl.Value = (MAX_STEP - currentPercent);
                }
            }
            finally
            {
                m_valuesSettingInProcess = false;
            }
        }

        /// <summary>
        /// Track bar moved: from becomes 100 minus the position and to becomes the position. For
        /// example, 40 gives from 60 and to 40.
        /// </summary>
        private void OnTrackBarValueChanged(object sender, EventArgs e)
        {
            if (m_valuesSettingInProcess)
            {
                return;
            }

            m_valuesSettingInProcess = true;

            try
            {
                // The double cast matters because Equals on boxed values also compares types, and
                // a boxed int never equals a boxed double.
                if (!Equals((double)(MAX_STEP - TrackBar.Value), FromPercentControl.Value))
                {
                    FromPercentControl.Value = (MAX_STEP - TrackBar.Value);
                }

                if (!Equals((double)TrackBar.Value, ToPercentControl.Value))
                {
                    ToPercentControl.Value = TrackBar.Value;
                }
            }
            finally
            {
                m_valuesSettingInProcess = false;
            }
        }

        #region IDispose

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Only an explicit Dispose unsubscribes and suppresses finalization; the finalizer path
        /// just clears the references.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (TrackBar != null)
                {
                    TrackBar.ValueChanged -= OnTrackBarValueChanged;
                }

                if (FromPercentControl != null)
                {
                    FromPercentControl.Validated -= OnFromPercentControlValidated;
                }

                if (ToPercentControl != null)
                {
                    ToPercentControl.Validated -= OnToPercentControlValidated;
                }

                GC.SuppressFinalize(this);
            }

            TrackBar = null;
            FromPercentControl = null;
            ToPercentControl = null;
        }

        #endregion
    }
}
