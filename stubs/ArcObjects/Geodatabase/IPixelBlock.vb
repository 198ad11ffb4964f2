' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IPixelBlock.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Lacks ArcObjects' PixelType property.
    ''' </summary>
    <ComImport, Guid("f62bfe84-abb6-c571-0172-13a10ef2d21f"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IPixelBlock
        ReadOnly Property Width As Integer
        ReadOnly Property Height As Integer
        Function GetVal(plane As Integer, X As Integer, Y As Integer) As Object
    End Interface
End Namespace
