' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Geometry.Envelope.

Namespace ESRI.ArcGIS.Geometry
    <ComImport, Guid("8371fa55-3d19-b2de-b9ff-d263717db925"), CoClass(GetType(EnvelopeClass))>
    Public Interface Envelope
        Inherits IEnvelope
    End Interface
End Namespace
