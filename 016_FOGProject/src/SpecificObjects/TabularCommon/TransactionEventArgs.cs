/*
 * Event data carrying the TransactionMode that the event reports.
 */
using System;

namespace FOG.Project.SpecificObjects.TabularCommon
{
    [Serializable]
    public class TransactionEventArgs : EventArgs
    {
        public TransactionEventArgs(TransactionMode mode)
        {
            Mode = mode;
        }

        public TransactionMode Mode { get; private set; }
    }
}
