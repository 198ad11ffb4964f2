' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.SystemUI.esriCmdBarType.

Namespace ESRI.ArcGIS.SystemUI
    Public Enum esriCmdBarType
        esriCmdBarTypeToolbar = 0
        esriCmdBarTypeMenu = 1
        esriCmdBarTypeShortcutMenu = 2
    End Enum
End Namespace
