using System;
using ESRI.ArcGIS.Framework;

namespace FOG.Interfaces
{
    /// <summary>
    /// What the extension assembly supplies to the application: its name and category, its tools,
    /// and the objects created from it.
    /// </summary>
    public interface IFogExtensionEnvironment
    {
        string ExtensionCategory { get; }

        string Name { get; }

        /// <summary>
        /// GUID of the coordinate tool (snapping).
        /// </summary>
        string CoordinateToolGuid { get; }

        /// <summary>
        /// GUID of the selection tool.
        /// </summary>
        string SelectionToolGuid { get; }

        IFogExtension GetExtension(IApplication application);

        /// <summary>
        /// Type of the implementation registered for T.
        /// </summary>
        Type GetImplementatingType<T>();

        IFOGWindowCollection CreateTimeSeriesWindowCollection(IApplication application);

        IFOGDirectionLineRenderer CreateDirectionLineRenderer();

        IDynamicResultLayer CreateDynamicLiveLinkResultLayer();

        IDynamicResultLayer CreateDynamicPresetDataResultLayer();

        IFOGDirectedLineSymbol CreateDirectedLineSymbol();

        IIndependentProfileGraphicElement CreateLongitudinalProfileDispayElement();
    }
}
