' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Framework.IProgressDialogFactory.

Namespace ESRI.ArcGIS.Framework
    <ComImport, Guid("44629d6a-287e-793d-9f82-a47f565d503c"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface IProgressDialogFactory
        Function Create(trackCancel As ITrackCancel, hWnd As Integer) As IStepProgressor
    End Interface
End Namespace
