' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Framework.MouseCursor.

Namespace ESRI.ArcGIS.Framework
    <ComImport, Guid("28891016-d4fc-325f-b2d5-d1be6566948d"), CoClass(GetType(MouseCursorClass))>
    Public Interface MouseCursor
        Inherits IMouseCursor
    End Interface
End Namespace
