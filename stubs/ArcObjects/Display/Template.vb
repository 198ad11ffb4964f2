' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.Template.

Namespace ESRI.ArcGIS.Display
    <ComImport, Guid("2fedd14c-75ab-1130-6c6f-ced2bec1d2bb"), CoClass(GetType(TemplateClass))>
    Public Interface Template
        Inherits ITemplate
    End Interface
End Namespace
