' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Carto.ClassBreaksRenderer.

Namespace ESRI.ArcGIS.Carto
    <ComImport, Guid("d41598e4-452a-b260-fb29-4cb6968788cf"), CoClass(GetType(ClassBreaksRendererClass))>
    Public Interface ClassBreaksRenderer
        Inherits IClassBreaksRenderer
    End Interface
End Namespace
