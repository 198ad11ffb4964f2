/*
 * Builds a histogram of one table field through ArcObjects' TableHistogram and hands back the
 * distinct values and their frequencies as untyped out objects. The parameters are validated
 * first, and Sampling is passed through.
 */
namespace FOG.Project.Results.ResultLayers
{
    using System;
    using ESRI.ArcGIS.Carto;
    using ESRI.ArcGIS.CartoUI;
    using FOG.Interfaces;
    using ESRI.ArcGIS.Geodatabase;

    public class FogHystogramConstructor
    {
        public IFogStructure Structure { get; set; }

        public virtual void GetHistogram(FogHystogramConstructorParameters parameters, out object doubleArrayValues,
            out object longArrayFrequencies)
        {
            // A null argument fails here, before Validate can run.
            if (parameters == null)
                throw new ArgumentNullException("parameters");
            parameters.Validate();
            ITableHistogram constructor = new TableHistogramClass();
            constructor.Field = (parameters.RealFieldName);
            constructor.Table = (parameters.Table);
            constructor.Sampling = parameters.Sampling;
            ((IHistogram)constructor).GetHistogram(out doubleArrayValues, out longArrayFrequencies);
        }
    }
}
