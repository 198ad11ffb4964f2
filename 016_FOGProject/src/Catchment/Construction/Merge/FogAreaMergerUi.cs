/*
 * Connects the area merge workflow to the map user interface. It shows a dialog in which the user
 * picks the merge component to keep, and flashes a component's feature on the map while that
 * dialog asks for it. Once a merge is defined, it selects the kept feature in its layer; it also
 * shows warnings. All map and window access goes through the ApplicationContext, and feature
 * lookups go through the IFogStructure; both are required at construction.
 */
namespace FOG.Project.Catchment.Construction.Merge {
    using System;
    using System.Windows.Forms;
    using Common;
    using Common.ArcGisSystem;
    using FOG.Interfaces;
    using Interfaces;
    using ApplicationContext = FOG.Common.ApplicationContext;

    public class FogAreaMergerUi : IFogAreaMergerUi {
        /// <summary>
        /// Convenience constructor that builds the application context from the project's
        /// application configuration and uses the project's structure.
        /// </summary>
        public FogAreaMergerUi(ICalveNia project) : this(new ApplicationContext(project.ConfigurationManager.Application), project.Structure) {
        }

        public FogAreaMergerUi(ApplicationContext applicationContext, IFogStructure structure) {
            if (applicationContext == null) {
                throw new ArgumentNullException(nameof(applicationContext));
            }

            if (structure == null) {
                throw new ArgumentNullException(nameof(structure));
            }
            this.ApplicationContext = applicationContext;
            this.Structure = structure;
        }

        public ApplicationContext ApplicationContext { get; set; }
        public IFogStructure Structure { get; private set; }

        /// <summary>
        /// Returns null when the dialog closes with anything but OK, so callers must treat null as
        /// no selection. The dialog gets FlashFeature so it can highlight a component's feature.
        /// </summary>
        public FogAreaMergeComponentItem SelectMainMergeComponent(System.Collections.Generic.IEnumerable<FogAreaMergeComponentItem> mergeComponents) {
            using (var dialog = new MergeFeaturesDialog(mergeComponents) { Flasher = this.FlashFeature }) {
                if (dialog.ShowDialog(ApplicationContext.ApplicationWnd) != DialogResult.OK) {
                    return null;
                }
                return dialog.SelectedComponent;
            }
        }

        /// <summary>
        /// Null names are ignored, and so are names whose group is not an element of the structure.
        /// </summary>
        protected void FlashFeature(IFOGObjectName objName) {
            if (objName == null) {
                return;
            }
            var element = Structure[objName.ParentGroup.GroupName];
            if (element != null) {
                ESRI.ArcGIS.Geodatabase.IFeature feature = null;
                // A non-negative OID is preferred because it reads the feature directly. Otherwise
                // the ID is matched against the element's ID field, and when neither is usable
                // nothing flashes.
                if (objName.OID >= 0) {
                    feature = GdbUtils.GetFeature(element.ESRIFeatureClass, objName.OID);
                } else if (!string.IsNullOrEmpty(objName.ID)) {
                    feature = GdbUtils.GetFeatureByFieldValue(element.ESRIFeatureClass, element.Fields.IDField.ESRIIndex, objName.ID);
                }
                if (feature != null) {
                    ApplicationContext.DefaultMapContext.FlashGeometry(feature.Shape, 300);
                }
            }
        }

        /// <summary>
        /// Finds the feature of the component to keep and selects it in the target area layer.
        /// </summary>
        public void SelectMergedFeature(FogAreaMergeTaskDefinition mergeDefinition) {
            var targetArea = mergeDefinition.TargetAreaType.Element;
            string whereClause;
            // When the element's ID field is its OID field, the stored ID is parsed as an integer
            // for an OID query, so a non-numeric ID throws a FormatException here. Otherwise the
            // ID is compared as a plain field value.
            if (targetArea.Fields.IDField.ESRIName == targetArea.Fields.OIDFieldName) {
                whereClause = FogQueryConstructor.OidEquals(targetArea.ESRITable, int.Parse(mergeDefinition.ComponentToKeep.ID));
            } else {
                whereClause = FogQueryConstructor.FieldEquals(targetArea.Fields.IDField.ESRIName, mergeDefinition.ComponentToKeep.ID);
            }
            var queryFilter = GdbUtils.CreateQueryFilter(string.Empty, whereClause);
            using (var cursor = FOGCursor.MakeSearchCursor(mergeDefinition.TargetAreaType.Element.ESRIFeatureClass, queryFilter, true)) {
                // Only the first matching feature is selected; if none matches, the selection and
                // layer are left untouched.
                if (cursor.GetNext()) {
                    ApplicationContext.DefaultMapContext.SelectFeature(mergeDefinition.TargetAreaType.Element.ESRIFeatureLayer, cursor.CurrentFeature.OID, false);
                    mergeDefinition.TargetAreaType.Element.Refresh(true);
                }
            }
        }

        public void WarnUser(string message) {
            this.ApplicationContext.ShowWarningMessage(message);
        }
    }
}
