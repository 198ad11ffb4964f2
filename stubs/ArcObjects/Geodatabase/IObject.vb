' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IObject.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Object row with its owning class.
    ''' </summary>
    <ComImport, Guid("c9658964-cf6f-8583-6db5-e54da9588fc1"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IObject
        Inherits IRow
        ReadOnly Property [Class] As IObjectClass
    End Interface
End Namespace
