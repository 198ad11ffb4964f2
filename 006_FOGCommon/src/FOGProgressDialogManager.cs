/*
 * Drives an ArcGIS step progress dialog with a cancel tracker, for long loops that can be
 * cancelled. Init must run first: it creates the tracker and the dialog, and every setter and step
 * call relies on both. Step advances a private counter and the tracker's progressor, while
 * CheckContinued copies that counter into the dialog position or cancels. Close hides the dialog
 * and drops both references, after which the MaxRange and Message getters return -1 and null.
 */
using System;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using FOG.Interfaces;

namespace FOG.Common
{
    [Serializable]
    public class FOGProgressDialogManager : IFOGProgressDialogManager
    {
        private ITrackCancel m_trackCancel;
        private IStepProgressor m_stepProgressDialog;
        /// <summary>
        /// Counts the Step calls; it reaches the dialog's Position only in CheckContinued and
        /// ResetPosition.
        /// </summary>
        private int m_position;

        #region IFOGStepProgressorEx Members

        public void Init(int parentWindowHandle, string title)
        {
            this.m_trackCancel = new CancelTrackerClass();

            IProgressDialogFactory progressDialogFactory = new ProgressDialogFactoryClass();
            m_stepProgressDialog = progressDialogFactory.Create(m_trackCancel, parentWindowHandle);
            IProgressDialog2 stepDialog = m_stepProgressDialog as IProgressDialog2;
            stepDialog.Title = title;
            stepDialog.Animation = esriProgressAnimationTypes.esriProgressSpiral;
            m_stepProgressDialog.MinRange = 0;
            m_stepProgressDialog.StepValue = 1;
            m_stepProgressDialog.Position = 0;
            m_position = 0;
        }

        #endregion


        #region IFOGStepProgressor Members

        public int MaxRange
        {
            get
            {
                // Returns -1 before Init or after Close instead of reading the dialog.
                if (m_stepProgressDialog == null)
                    return -1;
                return m_stepProgressDialog.MaxRange;
            }
            set
            {
                m_stepProgressDialog.MaxRange = value;
            }
        }

        public string Message
        {
            get
            {
                if (m_trackCancel == null)
                    return null;

                return m_trackCancel.Progressor.Message;
            }
            set 
            {
                m_trackCancel.Progressor.Message = value;
            }
        }

        public ITrackCancel CancelTracker
        {
            get
            {
                return m_trackCancel;
            }
        }

        public void Step()
        {
            ++m_position;
            m_trackCancel.Progressor.Step();
        }

        public bool CheckContinued()
        {
            if (!(m_trackCancel.Continue()))
            {
                // When the user has asked to stop, the tracker is marked cancelled and the caller
                // gets false without the position being updated.
                m_trackCancel.Cancel();
                return false; 
            }

            m_stepProgressDialog.Position = m_position;
            return true;
        }

        public void ResetPosition()
        {
            // Resets the counter and the visible position together, so later steps start from 0.
            m_stepProgressDialog.Position = m_position = 0;
        }

        public void Close()
        {
            // Hides and releases the dialog only when both references are set; a second Close does
            // nothing.
            if (m_stepProgressDialog != null)
            {
                if (m_trackCancel != null)
                {
                    IProgressDialog2 stepDialog = m_stepProgressDialog as IProgressDialog2;
                    stepDialog.HideDialog();
                    m_trackCancel.Progressor.Hide();
                    m_stepProgressDialog = null;
                    m_trackCancel = null;
                }
            }

        }

        public void ValidateContinued()
        {
            if ( !CheckContinued() ) {
                throw new OperationAbortedException();
            }
        }

        public void StepIfNotContinued()
        {
            // The check comes first, so a cancelled run throws OperationAbortedException without
            // advancing the counter.
            ValidateContinued();
            this.Step();
        }

        #endregion
    }
}
