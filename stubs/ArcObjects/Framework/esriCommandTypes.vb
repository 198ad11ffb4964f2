' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Framework.esriCommandTypes.

Namespace ESRI.ArcGIS.Framework
    Public Enum esriCommandTypes
        esriCmdTypeCommand = 0
        esriCmdTypeTool = 1
        esriCmdTypeToolControl = 2
        esriCmdTypeMultiItem = 3
        esriCmdTypeMenu = 4
    End Enum
End Namespace
