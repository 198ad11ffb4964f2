' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.tagRECT.

Namespace ESRI.ArcGIS.Display
    Public Structure tagRECT
        Public left As Integer
        Public top As Integer
        Public right As Integer
        Public bottom As Integer
    End Structure
End Namespace
