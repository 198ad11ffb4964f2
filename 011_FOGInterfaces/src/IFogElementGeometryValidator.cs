using ESRI.ArcGIS.Geodatabase;

namespace FOG.Interfaces
{
    /// <summary>
    /// Checks the geometries of elements or feature classes before topology rules run.
    /// </summary>
    public interface IFogElementGeometryValidator
    {
        void Validate(IFogElement[] elements, IFogProgressBar progressBar);

        void Validate(IFeatureClass[] feaureClasses, IFogProgressBar progressBar);
    }
}
