' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Display.TemplateClass.

Namespace ESRI.ArcGIS.Display
    Public Class TemplateClass
        Implements Template, ITemplate

        Public Property Interval As Double Implements ITemplate.Interval
        ''' <summary>
        ''' Empty here; ArcObjects stores the mark and gap.
        ''' </summary>
        Public Sub AddPatternElement(mark As Double, gap As Double) Implements ITemplate.AddPatternElement
        End Sub
    End Class
End Namespace
