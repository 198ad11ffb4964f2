' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Editor.esriEditState.

Namespace ESRI.ArcGIS.Editor
    Public Enum esriEditState
        esriStateNotEditing = 0
        esriStateEditing = 1
        esriStateEditingUnfocused = 2
    End Enum
End Namespace
