' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.esriRasterOpCode.

Namespace ESRI.ArcGIS.Display
    Public Enum esriRasterOpCode
        esriROPBlack = 1
        esriROPNotMergePen = 2
        esriROPMaskNotPen = 3
        esriROPNotCopyPen = 4
        esriROPMaskPenNot = 5
        esriROPNot = 6
        esriROPXOrPen = 7
        esriROPNotMaskPen = 8
        esriROPMaskPen = 9
        esriROPNotXOrPen = 10
        esriROPNOP = 11
        esriROPMergeNotPen = 12
        esriROPCopyPen = 13
        esriROPMergePenNot = 14
        esriROPMergePen = 15
        esriROPWhite = 16
    End Enum
End Namespace
