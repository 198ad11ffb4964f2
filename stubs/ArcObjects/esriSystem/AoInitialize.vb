' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.AoInitialize.

Namespace ESRI.ArcGIS.esriSystem
    <ComImport, Guid("bd90bcd7-34d9-bda1-c0ca-4943c1cb6418"), CoClass(GetType(AoInitializeClass))>
    Public Interface AoInitialize
        Inherits IAoInitialize
    End Interface
End Namespace
