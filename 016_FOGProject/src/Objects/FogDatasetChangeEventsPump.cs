using System;
using FOG.Interfaces;

namespace FOG.Project.Objects
{
    /// <summary>
    /// Passes the names of modified datasets on to the listeners of DatasetModified.
    /// </summary>
    public class FogDatasetChangeEventsPump : IFogDatasetChangeEventsPump
    {
        public event EventHandler<FogDatasetChangeEventArgs> DatasetModified;

        public void OnDatasetModified(string elementName)
        {
            EventHandler<FogDatasetChangeEventArgs> handler = DatasetModified;
            if (handler != null)
            {
                handler(this, new FogDatasetChangeEventArgs { DatasetName = elementName });
            }
        }
    }
}
