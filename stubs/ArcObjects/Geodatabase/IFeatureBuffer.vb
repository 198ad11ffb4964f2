' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IFeatureBuffer.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Feature buffer shape declaration.
    ''' </summary>
    <ComImport, Guid("c86bf856-c285-9851-3898-9bc4546d3d76"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFeatureBuffer
        Inherits IRowBuffer
        Property Shape As IGeometry
    End Interface
End Namespace
