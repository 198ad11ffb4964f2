' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Framework.ProgressDialogFactory.

Namespace ESRI.ArcGIS.Framework
    <ComImport, Guid("07144d7e-7943-a605-2fb6-1ad1e8c4fdd2"), CoClass(GetType(ProgressDialogFactoryClass))>
    Public Interface ProgressDialogFactory
        Inherits IProgressDialogFactory
    End Interface
End Namespace
