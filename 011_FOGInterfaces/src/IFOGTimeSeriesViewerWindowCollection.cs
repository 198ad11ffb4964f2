/*
 * Holds the ArcGIS application and sets the naming template for new viewer windows, with a flag
 * for whether the template is immutable.
 */
using ESRI.ArcGIS.Framework;

namespace FOG.Interfaces
{
    public interface IFOGTimeSeriesViewerWindowCollection
    {
        IApplication Application { get; set; }

        void SetNewWindowNamesTemplate(string nameTemplate, bool isTemplateImmutable);
    }
}
