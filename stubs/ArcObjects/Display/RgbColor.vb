' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.RgbColor.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("eea8c0a4-bb78-ff9c-7491-733e2b1e5fee"), CoClass(GetType(RgbColorClass))>
    Public Interface RgbColor
        Inherits IRgbColor
    End Interface
End Namespace
