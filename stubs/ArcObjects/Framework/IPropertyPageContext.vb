' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Framework.IPropertyPageContext.

Namespace ESRI.ArcGIS.Framework
    <ComImport, Guid("6cbd5bf2-3009-af2a-201f-2ef069bb5191"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IPropertyPageContext
        Function Applies(unkArray As Object) As Boolean
        Sub Cancel()
        Function CreateCompatibleObject(kind As Object) As Object
        Function GetHelpFile(controlID As Integer) As String
        Function GetHelpId(controlID As Integer) As Integer
        ReadOnly Property Priority As Integer
        Sub QueryObject(theObject As Object)
    End Interface
End Namespace
