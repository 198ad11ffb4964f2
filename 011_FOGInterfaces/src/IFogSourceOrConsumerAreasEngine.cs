using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
    /// <summary>
    /// In FOG benefit and charge classes have some similarities, for keeping code maintainable and comprehesnible
    /// as much functionality as possible should be implemented seperately from the model structure.
    /// An engine is created for either consumer or source to manage generic calls e.g.
    /// </summary>
    public interface IFogSourceOrConsumerAreasEngine
    {
        IFogCatchmentModel CatchmentModel { get; }
        IFogCatchmentEditor CatchmentEditor { get; }
        /// <summary>
        /// Element names of the catchment classes this engine handles.
        /// </summary>
        string[] FOGCatchmentElementNames { get; }
        bool ShowCatchmentOfSelectedTypeOnly { get; set; }
        /// <summary>
        /// Applies ShowCatchmentOfSelectedTypeOnly to the map layers.
        /// </summary>
        void UpdateCatchmentLayerVisibility();

        /// <summary>
        /// Check this before CreateNewAreaFromUi.
        /// </summary>
        bool CanCreateArea { get; }
        void CreateNewAreaFromUi(IGeometry geometry);

        /// <summary>
        /// Check this before MergeSelectedCatchments.
        /// </summary>
        bool CanMergeSelectedFeatures { get; }
        void MergeSelectedCatchments();

        /// <summary>
        /// Check this before SplitCatchments.
        /// </summary>
        bool CanSplitFeatures { get; }
        void SplitCatchments(IPolycurve splittingGeometry);
        /// <summary>
        /// Builds a catchment that is kept apart from the others.
        /// </summary>
        void CreatDisjointCatchment(IGeometry geometry);

        void DeleteCatchments(IFOGGroupObjectNamesList names);
        /// <summary>
        /// Runs after deletion so dependent data can be updated.
        /// </summary>
        void OnAfterCatchmentsDeleted(IFOGGroupObjectNamesList deletedNames);

        IFogAreaConstructionParameters GetCatchmentParameters(IFeature catchmentFeature);
        /// <summary>
        /// The flag opens the catchment view modally.
        /// </summary>
        void ShowCatchment(string elementName, int oid, bool modal);

        #region ConnectionPoints
        /// <summary>
        /// Element name of the parent that holds connection points.
        /// </summary>
        string ConnectionPointParent { get; }

        /// <summary>
        /// Returns false if nothing could be created.
        /// </summary>
        bool CreateConnectionPointsBySelection();
        bool CreateConnectionPointsBySelection(IFogConnectionPointConstructionParameters parameters);
        /// <summary>
        /// Overload without parameters uses default construction parameters.
        /// </summary>
        void CreateConnectionPoint(IGeometry geometry, string connectionPointID);
        void CreateConnectionPoint(IGeometry geometry, string connectionPointID, IFogConnectionPointConstructionParameters parameters);

        void DeleteConnectionPoints(IFOGGroupObjectNamesList names);

        /// <summary>
        /// Runs after deletion so dependent data can be updated.
        /// </summary>
        void OnAfterConnectionPointsDeleted(IFOGGroupObjectNamesList deletedNames);

        /// <summary>
        /// Moves the connection point belonging to this parent feature.
        /// </summary>
        bool MoveConnectionPoint(IFeature parentFeature);
        #endregion

        /// <summary>
        /// Check this before any Calculate overload.
        /// </summary>
        bool IsAllowCalculate { get; }
        /// <summary>
        /// Calculates a single catchment from its row buffer.
        /// </summary>
        void Calculate(IRowBuffer catchmentRowBuffer, IFogElement catchmentElement);
        /// <summary>
        /// Calculates all catchments.
        /// </summary>
        void Calculate();
        void Calculate(ISimpleParametersDictionary parameters);
        /// <summary>
        /// The caption labels progress while the geometries are built.
        /// </summary>
        void BuildConnectionGeometries(string caption);


        /// <summary>
        /// Information about the relationship between the area items (catchments)
        /// and their related sink items. Usefull for determining which catchment belongs to which
        /// connection points for example.
        /// </summary>
        FogCatchmentRelationshipType CatchmentRelationshipType { get; }

        /// <summary>
        /// Assigns catchments to sinks with no user input.
        /// </summary>
        void AutomaticAssign();
        IFogCatchmentErrorChecker ErrorChecking { get; }
        /// <summary>
        /// Tells which items are assigned to a connection point.
        /// </summary>
        IConnectionPointAssignedItemDetector ConnectionPointAssignedItemDetector { get; }
    }
}
