' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geodatabase.IRasterBandCollection.

Namespace ESRI.ArcGIS.Geodatabase
    ''' <summary>
    ''' Raster band enumeration declaration.
    ''' </summary>
    <ComImport, Guid("4c568788-acf2-b81d-eddd-2e136e1ca5d6"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IRasterBandCollection
        ReadOnly Property Bands As IEnumRasterBand
        ReadOnly Property Count As Integer
    End Interface
End Namespace
