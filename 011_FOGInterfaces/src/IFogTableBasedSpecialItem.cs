using System;

namespace FOG.Interfaces
{
    /// <summary>
    /// Specific special object that are used as data sources in calculation
    /// and in result visualization 
    /// e.g. Time Series or River Points
    /// </summary>
    public interface IFogTableBasedSpecialItem : IFogVisualSpecialObject
    {
        /// <summary>
        /// Raised for changes outside the table values.
        /// </summary>
        event EventHandler NonTabularPropertiesChanged;

        ITableValues TableValues { get; }

        /// <summary>
        /// Marks the table as changed so it is saved.
        /// </summary>
        void SetTableModified();
    }
}
