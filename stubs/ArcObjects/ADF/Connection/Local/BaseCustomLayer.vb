' Plain stand-in for ESRI ArcObjects: ESRI.ArcGIS.ADF.Connection.Local.BaseCustomLayer.

Namespace ESRI.ArcGIS.ADF.Connection.Local
    Public MustInherit Class BaseCustomLayer
        Implements ILayer, IGeoDataset

        Protected m_layerName As String
        Protected m_layerDescription As String
        Protected m_isLayerCached As Boolean
        Protected m_isLayerValid As Boolean = True
        Protected m_visible As Boolean = True
        Protected m_extent As IEnvelope
        Protected m_spatialRef As ISpatialReference

        Public MustOverride Sub Draw(drawPhase As esriDrawPhase, display As IDisplay, trackCancel As ITrackCancel) Implements ILayer.Draw

        Public Overridable ReadOnly Property Extent As IEnvelope Implements IGeoDataset.Extent
            Get
                Return m_extent
            End Get
        End Property

        Public Overridable ReadOnly Property SpatialReference As ISpatialReference Implements IGeoDataset.SpatialReference
            Get
                Return m_spatialRef
            End Get
        End Property

        Public Overridable Property Name As String Implements ILayer.Name
            Get
                Return m_layerName
            End Get
            Set(value As String)
                m_layerName = value
            End Set
        End Property

        Public Overridable Property Visible As Boolean Implements ILayer.Visible
            Get
                Return m_visible
            End Get
            Set(value As Boolean)
                m_visible = value
            End Set
        End Property

        Public Overridable Property Cached As Boolean Implements ILayer.Cached
            Get
                Return m_isLayerCached
            End Get
            Set(value As Boolean)
                m_isLayerCached = value
            End Set
        End Property

        Public Overridable ReadOnly Property Valid As Boolean Implements ILayer.Valid
            Get
                Return m_isLayerValid
            End Get
        End Property

        Public Overridable Property MaximumScale As Double Implements ILayer.MaximumScale
        Public Overridable Property MinimumScale As Double Implements ILayer.MinimumScale
    End Class
End Namespace
