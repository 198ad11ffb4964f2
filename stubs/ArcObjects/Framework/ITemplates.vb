' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Framework.ITemplates.

Namespace ESRI.ArcGIS.Framework
    <ComImport, Guid("f0cc5be4-dcab-97b1-6fa7-d8dd4fc55938"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ITemplates
        ReadOnly Property Count As Integer
        Default ReadOnly Property Item(Index As Integer) As String
    End Interface
End Namespace
