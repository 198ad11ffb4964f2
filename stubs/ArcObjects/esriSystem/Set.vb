' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.Set.

Namespace ESRI.ArcGIS.esriSystem
    <ComImport, Guid("9d1c75ce-6141-dde9-c530-7f791f9c77f6"), CoClass(GetType(SetClass))>
    Public Interface [Set]
        Inherits ISet
    End Interface
End Namespace
