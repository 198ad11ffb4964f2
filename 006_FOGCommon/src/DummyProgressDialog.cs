/*
 * A progress manager that shows nothing: CancelTracker is null, every step and close call does
 * nothing, and MaxRange and Message only store what is set.
 */
using System;
using ESRI.ArcGIS.Display;
using FOG.Interfaces;
using ESRI.ArcGIS.esriSystem;

namespace FOG.Common
{
    [Serializable]
    public class DummyProgressDialog : IFOGProgressDialogManager
    {
        #region IFOGStepProgressor Members

        public ITrackCancel CancelTracker
        {
            get { return null; }
        }

        /// <summary>
        /// Always reporting true means ValidateContinued and StepIfNotContinued never abort a loop.
        /// </summary>
        public bool CheckContinued()
        {
            return true;
        }

        public void Close()
        {
        }

        public void Init(int parentWindowHandle, string title)
        {
        }

        public int MaxRange
        {
            get;
            set;
        }

        public string Message
        {
            get;
            set;
        }

        public void Step()
        {
        }

        public void StepIfNotContinued()
        {
        }

        public void ValidateContinued()
        {
        }

        public void ResetPosition()
        {
        }

        #endregion
    }
}
