using System;
using System.Diagnostics;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project.DorneTia.Catchment.Assign
{
    /// <summary>
    /// Base for checks of whether a runoff source lies under a catchment; subclasses supply the
    /// emptiness test and the overlap test, this class fixes their order and error handling.
    /// </summary>
    public abstract class AreaIntersectingCatchmentIndicator : IFogAreaIntersectingCatchmentIndicator
    {
        #region Destructors

        /// <summary>Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.</summary>
        ~AreaIntersectingCatchmentIndicator()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal for readability and maintainability.
            Dispose(false);
        }
        #endregion

        #region IFogAreaIntersectingCatchmentIndicator members

        /// <summary>Determines whether the associated area is overlapped by catchment.</summary>
        public bool IsRunoffSourceOverlappedByCatchment(IHeRunoffSourceAssignmentDataset sourceDataset, IFeature siteFeature)
        {
            // Sources assigned independently of catchments are never reported as overlapped, so no
            // catchment query is made for them.
            if (sourceDataset.IsCatchmentIndependentAssignment(siteFeature))
            {
                return false;
            }

            // With no catchments at all nothing can overlap, and the overlap query is skipped.
            if (IsCatchmentDatasetEmpty(sourceDataset))
            {
                return false;
            }

            // Any failure in the overlap test is traced and treated as "not overlapped", so one
            // bad geometry does not stop the caller.
            try
            {
                return IsOverlappedByCatchment(sourceDataset, siteFeature);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                return false;
            }
        }
        #endregion

        #region Protected methods

        protected abstract bool IsCatchmentDatasetEmpty(IHeRunoffSourceAssignmentDataset sourceDataset);

        protected abstract bool IsOverlappedByCatchment(IHeRunoffSourceAssignmentDataset sourceDataset, IFeature siteFeature);

        #endregion

        #region IDisposable members

        /// <summary>Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.</summary>
        public void Dispose()
        {
            // Do not change this code. Put clean-up code in Dispose(bool disposing) below.
            Dispose(true);
        }

        /// <summary>Called when [dispose].</summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Finalization is suppressed only on explicit disposal; the finalizer path calls
                // Dispose(false) and skips this.
                GC.SuppressFinalize(this);
            }
        }

        #endregion
    }
}
