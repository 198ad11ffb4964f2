' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.UID.

Namespace ESRI.ArcGIS.esriSystem
    <ComImport, Guid("489a5c84-33ec-d771-21b4-5e6c3dea55c9"), CoClass(GetType(UIDClass))>
    Public Interface UID
        Inherits IUID
    End Interface
End Namespace
