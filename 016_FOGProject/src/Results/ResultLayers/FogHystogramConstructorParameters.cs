/*
 * Holds the inputs for FogHystogramConstructor.GetHistogram. Validate throws
 * InvalidOperationException when RealFieldName is null or empty, or when ResultLayerInfo or Table
 * is null; Sampling may stay null.
 */
namespace FOG.Project.Results.ResultLayers
{
    using System;
    using ESRI.ArcGIS.Carto;
    using FOG.Interfaces;
    using ESRI.ArcGIS.Geodatabase;

    public class FogHystogramConstructorParameters
    {
        public IFogStandardResultLayerInfo ResultLayerInfo { get; set; }

        public ITable Table { get; set; }

        public string RealFieldName { get; set; }

        public IDataSampling Sampling { get; set; }

        /// <summary>
        /// The checks run in order, so only the first missing input is reported.
        /// </summary>
        public void Validate()
        {
            if (string.IsNullOrEmpty(this.RealFieldName))
                throw new InvalidOperationException("RealFieldName is not defined");
            if (this.ResultLayerInfo == null)
                throw new InvalidOperationException("ResultLayerInfo is not defined");
            if (this.Table == null)
                throw new InvalidOperationException("Table is not defined");
        }
    }
}
