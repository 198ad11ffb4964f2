' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.esriSystem.MemoryBlobStream.

Namespace ESRI.ArcGIS.esriSystem
    <ComImport, Guid("e08bbc79-1540-e1cf-3162-18fbd2943de9"), CoClass(GetType(MemoryBlobStreamClass))>
    Public Interface MemoryBlobStream
        Inherits IMemoryBlobStream
    End Interface
End Namespace
