using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;
using FOG.Common.ProgressBars;
using FOG.Project.DorneTia.Catchment.Connection;

namespace FOG.Project.DorneTia.Catchment.Construction {
    /// <summary>
    ///     Performs the connection geometry corrections.
    /// </summary>
    public abstract class HeConnectionGeometryBuilder {
        /// <summary>
        ///     Specifies whether only the selected areas should be included in the connection line correction process.
        /// </summary>
        protected bool m_onlySelectedAreas;

        #region properties

        /// <summary>
        ///     Gets or sets the progress bar which indicates the progress within the correction process.
        /// </summary>
        /// <value>
        ///     The progress bar.
        /// </value>
        public IFogProgressBar ProgressBar { get; set; }

        /// <summary>
        ///     Gets or sets the parent window.
        /// </summary>
        /// <value>
        ///     The parent window.
        /// </value>
        public IWin32Window Parent { get; set; }

        /// <summary>
        ///     Gets or sets the structure.
        /// </summary>
        /// <value>
        ///     The structure.
        /// </value>
        public IFogStructure Structure { get; set; }

        /// <summary>
        /// Represents a set of area elements which are to be updated according to the line geometry correction process.
        /// </summary>
        protected readonly HashSet<IFogElement> m_areaElements = new HashSet<IFogElement>();

        /// <summary>
        /// Gets or sets the single element builder.
        /// </summary>
        /// <value>
        /// The single element builder.
        /// </value>
        protected IHeAssignmentVisualizationBuilder SingleElementBuilder { get; set; }

        #endregion

        /// <summary>
        /// Initializes the calculator for a given structure.
        /// </summary>
        public virtual void Initialize() {
            // Area elements are collected only here, so Build must follow Initialize; calling
            // Initialize again adds to the existing set.
            DefineAreaElements();
        }

        /// <summary>
        ///     Determines whether the structure is in the appropriate state for connection geometry creation.
        /// </summary>
        /// <returns><c>true</c> if the structure can create connection geometries, otherwise, <c>false</c>.</returns>
        public virtual bool CanBuild() {
            // either connection line geometry is present or at least one area type dataset contains data
            return !Structure[HeStructureConstants.ConnectionLines.ELEMENT_NAME].IsEmpty || m_areaElements.Any(areaElement => !areaElement.IsEmpty);
        }

        /// <summary>
        ///     Builds (updates) the connection geometries for the given structure.
        /// </summary>
        public void Build(string caption) {
            if (!ShowSettingDialog()) {
                return;
            }
            if (m_onlySelectedAreas) {
                // Elements without selected features are removed from the set for good, so a later
                // Build on the same instance sees fewer elements.
                m_areaElements.RemoveWhere(areaElement => areaElement.SelectedFeatureCount == 0);
                // Nothing selected anywhere means there is nothing to update, so the method
                // returns before an edit session is started.
                if (m_areaElements.Count == 0) {
                    return;
                }
            }

            // if progress bar is empty, set a dummy progress bar
            if (ProgressBar == null) {
                ProgressBar = new DummyProgressBar();
            }
            FogWorkspaceEditingOperation operation = null;
            try {
                // All element updates run in one edit operation, so a failure in any element rolls
                // back every element.
                operation = FogWorkspaceEditingOperation.Create(Structure.Workspace);
                operation.StartEditing();
                BuildUnsafe(caption);
                operation.StopEditing(caption);
            } catch (Exception) {
                if (operation != null) {
                    // The operation can be null when Create itself throws, in which case there is
                    // nothing to abort.
                    operation.AbortEditing();
                }
                // The original exception is rethrown after the abort, so callers still see the
                // failure.
                throw;
            } finally {
                // The connection lines layer is refreshed on success, failure and rollback alike.
                Structure[HeStructureConstants.ConnectionLines.ELEMENT_NAME].Refresh();
            }
        }

        /// <summary>
        ///     Calculates and transfers the connection geometry from the line layer to the underlying attribute values of the area polygons.
        /// </summary>
        /// <param name="caption">The caption.</param>
        private void BuildUnsafe(string caption) {
            // The progress bar is split into one share per element; each share is disposed after
            // its element is finished.
            ProgressBar.PrepareSimpleTaskSharing(m_areaElements.Count);
            ProgressBar.Message = caption;
            foreach (IFogElement areaElement in m_areaElements) {
                using (IFogProgressBar elementProgressBar = ProgressBar.CreateShareCoverer()) {
                    // The single builder is reused, so its areas, progress bar and structure are
                    // reset for every element before Build runs.
                    SingleElementBuilder.Areas = new HeItemsForConnectionLineVisualization(areaElement) {
                        UseSelectedItemsOnly = m_onlySelectedAreas
                    };
                    SingleElementBuilder.ProgressBar = elementProgressBar;
                    SingleElementBuilder.Structure = Structure;
                    SingleElementBuilder.Build();
                }
            }
        }

        /// <summary>
        ///     Shows the options dialog and decides whether connection lines correction should be performed.
        /// </summary>
        /// <returns><c>true</c> if the process should be performed, <c>false</c> otherwise.</returns>
        private bool ShowSettingDialog() {
            // The dialog is told whether any selection exists, so it can offer the selected-only
            // choice.
            bool anySelected = m_areaElements.Any(areaElement => areaElement.SelectedFeatureCount > 0);
            using (var optionsDialog = new FOGHystemExtranBuildConnectionGeometriesDialog(anySelected)) {
                if (optionsDialog.ShowDialog(Parent) == DialogResult.OK) {
                    // The choice is stored in a field that Build reads immediately after the
                    // dialog closes.
                    m_onlySelectedAreas = optionsDialog.OnlySelectedAreas;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Defines the area element whose datasets are to be updated with connection geometry attribute values.
        /// </summary>
        protected virtual void DefineAreaElements() {
            // Layers without an element are skipped; the hash set keeps out elements shared by
            // several layers, so each one is updated only once.
            m_areaElements.UnionWith(Structure.RunoffDataset.Layers
                .Where(siteLayer => siteLayer.Element != null)
                .Select(siteLayer => siteLayer.Element));
        }
    }
}
