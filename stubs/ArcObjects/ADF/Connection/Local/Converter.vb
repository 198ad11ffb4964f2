' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.ADF.Connection.Local.Converter.

Namespace ESRI.ArcGIS.ADF.Connection.Local
    <System.Runtime.CompilerServices.Extension>
    Public Module Converter
        <System.Runtime.CompilerServices.Extension>
        Public Function ToStdFont(font As System.Drawing.Font) As stdole.IFontDisp
            ' Wraps the .NET font as it is, where the ArcObjects converter builds an OLE font
            ' object from it.
            Return New StdFontStandIn(font)
        End Function

        Friend NotInheritable Class StdFontStandIn
            Implements stdole.IFontDisp

            Public Sub New(font As System.Drawing.Font)
                Me.Font = font
            End Sub

            Public ReadOnly Property Font As System.Drawing.Font
        End Class
    End Module
End Namespace
