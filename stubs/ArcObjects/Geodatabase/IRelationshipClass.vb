' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IRelationshipClass.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Only origin and destination classes.
    ''' </summary>
    <ComImport, Guid("8001e0b5-aeca-9226-0856-70d9f9071bcf"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IRelationshipClass
        ReadOnly Property OriginClass As IObjectClass
        ReadOnly Property DestinationClass As IObjectClass
    End Interface
End Namespace
