using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Interfaces
{
    /// <summary>
    /// Owns all object groups of one project and forwards geodatabase row and feature edit events
    /// to them. Dispose when the project closes.
    /// </summary>
    public interface IFogObjectGroupFactory : IDisposable
    {
        ICalveNia Project { get; }
        IList<IFogObjectGroup> Groups { get; }

        /// <summary>
        /// Looks a group up by its name.
        /// </summary>
        IFogObjectGroup GetGroup(string sGroupName);
        /// <summary>
        /// Walks parents upward to the topmost object of the chain.
        /// </summary>
        IFogObject GetTopObject(IFogObject obj);
        void EditAllSelectedObjects();
        IFogGroupObjectControl GetGroupControl(string groupName);

        /// <summary>
        /// Edit event entry points; each is raised for a feature that is being created or changed.
        /// </summary>
        void OnCreatingFeature(IFeatureBuffer featureBuffer, IFeatureClass featureClass);
        void OnChangingFeature(IFeature feature);
        void AddGraphicsToMap(IFogObject objectToRepresentWithGraphics);
        void RemoveGraphicsFromMap(IFogObject objectHavingGraphicRepresentation);
        void DisposeAllFogObjects();
        IFogRoutingSelectionOids RoutingSelection { get; }
        IFogDatasetChangeEventsPump DatasetEvents { get; }

        /// <summary>
        /// Keeps dependent rows in step when rows and features are created, changed or deleted.
        /// </summary>
        IFogDatasetRowsUpdater DatasetRowsUpdater { get; }

        /// <summary>
        /// Opens group editing for all objects, or for the selected ones only.
        /// </summary>
        void EditAllObjects(bool showSelectedOnly);
    }
}
