' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.Editor.ISnapEnvironment.

Namespace ESRI.ArcGIS.Editor
    ''' <summary>
    ''' Lacks ClearSnapAgents, which ArcObjects declares.
    ''' </summary>
    <ComImport, Guid("0761a3ad-6c48-cb1a-aaf8-5b5e89d34acd"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)>
    Public Interface ISnapEnvironment
        ReadOnly Property SnapAgentCount As Integer
        ReadOnly Property SnapAgent(Index As Integer) As ISnapAgent
        Sub AddSnapAgent(snapAgent As ISnapAgent)
        Sub RemoveSnapAgent(Index As Integer)
        Function SnapPoint(Point As IPoint) As Boolean
        Property SnapTolerance As Double
        Property SnapToleranceUnits As esriSnapToleranceUnits
    End Interface
End Namespace
