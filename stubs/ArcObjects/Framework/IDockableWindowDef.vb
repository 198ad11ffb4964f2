' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Framework.IDockableWindowDef.

Namespace ESRI.ArcGIS.Framework
    <ComImport, Guid("e2ef1599-e289-e996-14b2-354f2ba93c0a"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IDockableWindowDef
        ReadOnly Property ChildHWND As Integer
        ReadOnly Property Caption As String
        ReadOnly Property Name As String
        Sub OnCreate(hook As Object)
        Sub OnDestroy()
        ReadOnly Property UserData As Object
    End Interface
End Namespace
