using System;
using FOG.Interfaces;
using ESRI.ArcGIS.Framework;
using FOG.GraphControls.Controls.TS;
using System.Runtime.InteropServices;

namespace FOG.GraphControls
{
    /// <summary>
    /// This is the central class, which enables another programs to obtain 
    /// instances of FOG-controls. 
    /// </summary>
    [ComVisible(true),
    Guid("62EA87B1-62B8-4fe0-9067-A0BC7DB76167"),
    ProgId("FOG.GraphControls.FOGGraphControlInstantiator"),
    ClassInterface(ClassInterfaceType.None)]
    public class FOGGraphControlInstantiator : IFOGGraphControlInstantiator
    {

        /// <summary>
        /// COM clients create this class through its ProgId, so it needs a public parameterless
        /// constructor; removing it or adding required parameters would break COM activation.
        /// </summary>
        public FOGGraphControlInstantiator()
        {
        }

        #region IFOGGraphControlInstantiator Members

        /// <summary>
        /// Create a timeseries window collection. All time series viewer windows 
        /// are part of this collection.
        /// </summary>
        /// <param name="application">The arcmap application.</param>
        /// <returns>An instance of a TimeSeriesWindowCollection.</returns>
        public IFOGTimeSeriesViewerWindowCollection CreateTimeSeriesWindowCollection(
            IApplication application)
        {
            // Every call returns a new, separate collection bound to the given application, so
            // callers wanting one shared set of viewer windows must keep the returned instance.
            return new FogTimeViewerWindowCollection(application);
        }
        #endregion

    }
}
