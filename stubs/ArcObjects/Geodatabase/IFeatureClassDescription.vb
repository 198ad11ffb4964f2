' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IFeatureClassDescription.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Adds nothing to IObjectClassDescription.
    ''' </summary>
    <ComImport, Guid("64f19c96-50b4-1754-9938-72efa56935c8"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IFeatureClassDescription
        Inherits IObjectClassDescription
    End Interface
End Namespace
