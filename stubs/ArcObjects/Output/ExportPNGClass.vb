' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Output.ExportPNGClass. It writes a PNG of the exported size (the
' pixel bounds) on a white ground: the stand-in draws nothing. The resolution starts at 96 dpi, as ArcObjects' does.

Namespace ESRI.ArcGIS.Output
    Public Class ExportPNGClass
        Inherits ExportBase
        Implements IExport

        Public Sub New()
            Resolution = 96
        End Sub

        Protected Overrides Sub WriteFile()
            Dim width As Integer = If(PixelBounds Is Nothing, 1, Math.Max(1, CInt(Math.Abs(PixelBounds.XMax - PixelBounds.XMin))))
            Dim height As Integer = If(PixelBounds Is Nothing, 1, Math.Max(1, CInt(Math.Abs(PixelBounds.YMax - PixelBounds.YMin))))
            Using image As New System.Drawing.Bitmap(width, height)
                Using graphics As System.Drawing.Graphics = System.Drawing.Graphics.FromImage(image)
                    graphics.Clear(System.Drawing.Color.White)
                End Using
                image.Save(ExportFileName, System.Drawing.Imaging.ImageFormat.Png)
            End Using
        End Sub
    End Class
End Namespace
