' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Framework.AppRef.

Namespace ESRI.ArcGIS.Framework
    <ComImport, Guid("d1697c67-80ba-73d6-4073-b8631077fb9c"), CoClass(GetType(AppRefClass))>
    Public Interface AppRef
        Inherits IApplication
    End Interface
End Namespace
