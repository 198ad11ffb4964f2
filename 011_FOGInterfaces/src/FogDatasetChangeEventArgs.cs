/*
 * Event data carrying the name of a dataset as a settable string.
 */
using System;

namespace FOG.Interfaces
{
    public class FogDatasetChangeEventArgs : EventArgs
    {
        public string DatasetName { get; set; }
    }
}
