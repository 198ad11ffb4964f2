namespace FOG.Project.DorneTia.Catchment.Assign {
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using ESRI.ArcGIS.Geodatabase;
    using ESRI.ArcGIS.Geometry;

    using FOG.Common;
    using FOG.Common.ArcGisSystem;
    using FOG.Interfaces;
    using FOG.Project.Catchment;
    using FOG.Project.DorneTia.Properties;

    /// <summary>
    /// All type of areas.
    /// </summary>
    /// <typeparam name="T">query based table</typeparam>
    public abstract class EditedRunoffAreasUpdater<T> where T : RunoffAreaDescription {
        /// <summary>
        /// Copies non standard field values from array to the new feature
        /// </summary>
        /// <param name="areaDataset">area dataset</param>
        /// <param name="areaFeatureBuffer">newly created feature</param>
        /// <param name="areaDescription">non standard field values</param>
        protected abstract void UpdateAreaFeatureFields(
            IHeAssignableDataset areaDataset, IFeatureBuffer areaFeatureBuffer, T areaDescription);

        /// <summary>
        /// Default initialization
        /// </summary>
        protected EditedRunoffAreasUpdater() {
            // Every updater owns its own copier for fields outside the standard set.
            this.NonStandardValueCopier = new NotStandardFieldCopier();
        }

        /// <summary>
        /// Gets or sets the object that shows process of storing progress.
        /// </summary>
        public IFogProgressBar ProgressBar { get; set; }

        /// <summary>
        /// Gets or sets the operation message to show in the progress bar
        /// </summary>
        public string OperationMessage { get; set; }

        /// <summary>
        /// Gets or sets the structure to use. 
        /// </summary>
        public IFogStructure Structure { get; set; }

        /// <summary>
        /// Copies non-standard properties
        /// </summary>
        protected NotStandardFieldCopier NonStandardValueCopier { get; private set; }

        /// <summary>
        /// Returns indexes loaded description assigned area
        /// </summary>
        public IDictionary<string, IList<int>> NewlyCreatedOids { get; protected set; }

        /// <summary>
        /// Writes collected <c>RoofAreaDescription</c> items into database grouped by element name.
        /// </summary>
        /// <param name="areaDescriptions">The roof area descriptions.</param>
        public void StoreAreasCreatedDuringAssignments(List<T> areaDescriptions) {
            // With nothing to store, the progress bar is neither shown nor hidden.
            if (areaDescriptions.Count == 0) {
                return;
            }
            var groupedByElementNameForCreate = new Dictionary<string, List<T>>();
            var groupedByElementNameForChange = new Dictionary<string, List<T>>();
            foreach (var roofArea in areaDescriptions) {
                List<T> list;
                // An OID of -1 marks an area that has not been written yet; any other value refers
                // to an existing feature.
                if (roofArea.OID == -1) {
                    if (!groupedByElementNameForCreate.TryGetValue(roofArea.ElementName, out list)) {
                        list = new List<T>();
                        groupedByElementNameForCreate.Add(roofArea.ElementName, list);
                    }
                    list.Add(roofArea);
                } else {
                    if (!groupedByElementNameForChange.TryGetValue(roofArea.ElementName, out list)) {
                        list = new List<T>();
                        groupedByElementNameForChange.Add(roofArea.ElementName, list);
                    }
                    list.Add(roofArea);
                }
            }
            // Changes are applied before creation. Any exception is passed on to the caller; the
            // progress bar is hidden in either case.
            try {
                // The progress maximum is the total count of descriptions, and each created,
                // updated or deleted feature steps it once.
                this.ProgressBar.Initialize(this.OperationMessage, areaDescriptions.Count);
                this.UpdateChangedAreas(groupedByElementNameForChange);
                this.CreateNewAreas(groupedByElementNameForCreate);
            } catch (Exception) {
                throw;
            } finally {
                // hide 
                this.ProgressBar.Hide();
            }
        }

        /// <summary>
        /// Makes new feature in feature classes for new area descriptions
        /// </summary>
        /// <param name="areasToCreate">areas to create, grouped by element</param>
        private void CreateNewAreas(Dictionary<string, List<T>> areasToCreate) {
            // NewlyCreatedOids is replaced on every call, even when nothing is created, so results
            // from an earlier store never remain.
            this.NewlyCreatedOids = new Dictionary<string, IList<int>>();
            if (areasToCreate.Count == 0) {
                return;
            }
            foreach (var elementNameToCreate in areasToCreate) {
                var element = this.Structure[elementNameToCreate.Key];
                var areaDataset = (IHeAssignableDataset)
                                  this.Structure.Catchment.CatchmentModel.CreateRunoffSourceDataset(element);
                var selectedOids = new List<int>();
                using (var createCursor = FOGCursor.MakeInsertCursor(element.ESRIFeatureClass, true)) {
                    // One feature buffer is reused for every insert in this element; each
                    // description overwrites its fields before insertion.
                    var featureBuffer = GdbUtils.CreateFeatureBuffer(element.ESRIFeatureClass);
                    foreach (var areaDescription in elementNameToCreate.Value) {
                        //set shapes
                        UpdateAreaFeatureFields(areaDataset, featureBuffer, areaDescription);
                        //snap to the quick precision
                        featureBuffer.Shape.SnapToSpatialReference();
                        // The new object id is written back into the description, so later lookups
                        // see it as existing instead of as -1.
                        areaDescription.OID = createCursor.InsertFeature(featureBuffer);
                        if (areaDescription.Selected) {
                            selectedOids.Add(areaDescription.OID);
                        }
                        this.ProgressBar.Step();
                    }
                    CommonUtils.ReleaseComObject(featureBuffer);
                }
                // Only elements with at least one selected new area get an entry, so callers must
                // allow for missing keys.
                if (selectedOids.Count > 0) {
                    this.NewlyCreatedOids[elementNameToCreate.Key] = selectedOids;
                }
            }
        }

        /// <summary>
        /// Updates geometries and attributes of runoff areas
        /// </summary>
        /// <param name="changedAreas">updated areas per source element</param>
        private void UpdateChangedAreas(Dictionary<string, List<T>> changedAreas) {
            foreach (var elementNameToUpdate in changedAreas) {
                var element = this.Structure[elementNameToUpdate.Key];
                var areaDataset = (IHeAssignableDataset)
                                  this.Structure.Catchment.CatchmentModel.CreateRunoffSourceDataset(element);

                // Existing areas with no connection-point geometry are treated as removed; their
                // features are deleted below.
                var existingOids = elementNameToUpdate.Value.Where(area => area.GeometryForConnectionPoint == null)
                                                      .Select(area => area.OID).ToArray();
                // ToDictionary throws if two descriptions for the same element share an OID.
                var collapsingAreas = elementNameToUpdate.Value.Where(area => area.GeometryForConnectionPoint != null).
                                                              ToDictionary(area => area.OID);
                // One query fetches both the rows to delete and the rows to update, so each
                // element needs only a single update cursor pass.
                var partiallyDeletedAreas = existingOids.Concat(collapsingAreas.Keys).ToArray();

                var cleanAreasQuery = GdbUtils.CreateQueryFilter(string.Empty,
                                                                  FogQueryConstructor.OidInList(
                                                                      element, partiallyDeletedAreas));
                using (var updateCursor = FOGCursor.MakeUpdateCursor(element.ESRIFeatureClass, cleanAreasQuery)) {
                    foreach (var existingFeature in updateCursor.Features) {
                        if (!collapsingAreas.ContainsKey(existingFeature.OID)) {
                            updateCursor.DeleteCurrent();
                        } else {
                            var roofAreaDescription = collapsingAreas[existingFeature.OID];
                            // The existing feature is cast to a feature buffer so that the same
                            // field writer serves both creation and update.
                            UpdateAreaFeatureFields(areaDataset, (IFeatureBuffer)existingFeature, roofAreaDescription);
                            existingFeature.Shape.SnapToSpatialReference();
                            updateCursor.UpdateCurrent();
                        }
                        this.ProgressBar.Step();
                    }
                }
            }
        }
    }
}
